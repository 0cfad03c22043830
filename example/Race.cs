// The start: plays Unity's part. It lays out the race scene in code, as the scene file would, loads it with the
// level, car and mode the menu hands on, and plays the actions the command line asks, printing what a player sees.
// dotnet run -- LEVEL CAR FREEMODE [seconds | trigger tag | tap:X,Y | button ...]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Race
{
	/// <summary>
	/// The race scene's Level_Loading, replaced on each load; a reference taken before a Restart
	/// keeps the old one.
	/// </summary>
	public static Level_Loading manager;
	public static AlphaButtonClickMask pauseButton;
	public static Transform followCamera;
	/// <summary>
	/// The tagged zone colliders made by Load, inactive ones included; Act looks an action up here
	/// by tag to tell a trigger from a button.
	/// </summary>
	static List<Collider> triggers;

	/// <summary>
	/// int.Parse throws on a missing or non-numeric first three arguments before any scene is
	/// built; the loop stops once an action leaves scene 0, the menu, loaded, since the race
	/// objects are gone then.
	/// </summary>
	public static void Main(string[] args)
	{
		Menu.Level_No = int.Parse(args[0]);
		Menu.CAr = int.Parse(args[1]);
		Menu.Freemode = int.Parse(args[2]);
		Console.WriteLine(Load());
		foreach (var action in args.Skip(3))
		{
			Console.WriteLine(Act(action));
			if (Application.loadedLevel == 0) break;
		}
	}

	// scene 1, the race: built, then its first frame (Awake, Start)
	public static string Load()
	{
		// Loading empties the object list and the pending Invokes and sets loadedLevel to 1.
		SceneManager.LoadScene(1);
		triggers = new List<Collider>();
		Make("Canvas").AddComponent<EventSystemChecker>();
		var hud = Make("HUD");
		var lifes = Make("Lifes", hud).AddComponent<Text>();
		lifes.text = "Lifes: 2";
		var glass = Make("GlassPanel", null, false);
		var instruction = Make("InstructionPanel", null, false);
		var m = manager = Make("Manager").AddComponent<Level_Loading>();
		// Five inactive cars sharing one lifes Text and two panels; Menu.CAr indexes this array
		// below, so it must be 0 to 4.
		m.Cars = Enumerable.Range(0, 5).Select(i =>
		{
			var checking = Make("Car" + i, null, false).AddComponent<Checking>();
			(checking.Lifes, checking.GlassPanel, checking.Instruction) = (lifes, glass, instruction);
			return checking.gameObject;
		}).ToArray();
		// Start i sits at (100i, i, 50i) heading 25i − 10 degrees: Start4, index 3, is at (400, 4,
		// 200) heading 90.
		m.Player_Positions = Enumerable.Range(1, 14).Select(i =>
		{
			var start = Make("Start" + i);
			start.transform.position = new Vector3(100 * i, i, 50 * i);
			start.transform.rotation = Quaternion.Euler(0, 25 * i - 10, 0);
			return start;
		}).ToArray();
		m.LEvels_Rings = Enumerable.Range(1, 14).Select(i => Make("Rings" + i, null, false)).ToArray();
		m.MainCam = Make("MainCam");
		m.MainCam.AddComponent<RCC_Camera>();
		(m.GamePlay, m.GamePlay1, m.GamePlay2) = (Music("GamePlay"), Music("GamePlay1"), Music("GamePlay2"));
		m.Panels = new[] { hud, Make("Complete", null, false), Make("Failed", null, false), Make("Pause", null, false) };
		m.Time_Text = Make("Time", hud).AddComponent<Text>();
		(m.Setting, m.ColoursPAnel) = (Make("Setting", null, false), Make("ColoursPanel", null, false));
		m.Sterrringgggggggg = Make("SteeringWheel");
		m.Sterrringgggggggg.AddComponent<Image>();

		var level = Make("Level" + Menu.Level_No);
		var stunts = Make("Stunts", level);
		foreach (var name in new[] { "Drums", "Drums1" })
		{
			var drums = Make(name, stunts);
			for (int i = 0; i < 4; i++) Make("Drum" + i, drums).AddComponent<Rigidbody>().isKinematic = true;
		}
		(string name, string tag, GameObject parent)[] zones = { ("DumDum", "DumDum", stunts), ("DumDum1", "DumDum1", stunts), ("Ramp", "Drums", stunts), ("Finish", "LevelComplete", level), ("Water", "LevelFail", level), ("Sign", "Instruction", level) };
		// Act matches the tag, not the name, so the Ramp answers to "Drums"; the three stunt zones
		// sit under Stunts and are out of reach whenever Stunts or the level is inactive.
		foreach (var (name, tag, parent) in zones)
		{
			var zone = Make(name, parent);
			zone.tag = tag;
			triggers.Add(zone.AddComponent<Collider>());
		}

		// the pause button: top-right corner of a 1920x1080 screen, its pivot at its centre; left half opaque
		var button = Make("PauseButton");
		var image = button.AddComponent<Image>();
		var texture = new Texture2D(4, 1);
		texture.SetPixels(new[] { new Color(1, 1, 1, 1), new Color(1, 1, 1, 1), default, default });
		image.sprite = new Sprite { texture = texture, rect = new Rect(0, 0, 4, 1) };
		// With the rect at −50 to 50 on each axis and the position at (1850, 1010), the button
		// covers x 1800 to 1900 and y 960 to 1060.
		image.rectTransform.rect = new Rect(-50, -50, 100, 100);
		image.rectTransform.position = new Vector3(1850, 1010, 0);
		pauseButton = button.AddComponent<AlphaButtonClickMask>();

		var follow = Make("FollowCamera");
		follow.AddComponent<Camera>();
		follow.transform.position = new Vector3(0, 5, -10);
		var smooth = follow.AddComponent<SmoothFollow>();
		// Private fields are set by name: an unknown name makes GetField return null and SetValue
		// throw.
		foreach (var (field, value) in new (string, object)[] { ("target", m.Cars[Menu.CAr].transform), ("distance", 10f), ("height", 5f), ("rotationDamping", 3f), ("heightDamping", 2f) })
			typeof(SmoothFollow).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(smooth, value);
		followCamera = follow.transform;

		// A zero-second frame: Awake and Start run on the active behaviours without moving the
		// clock, and only then is m.player read.
		MonoBehaviour.Step(0);
		var car = m.player.transform;
		return $"scene 1: {m.player.name} at {car.position} heading {car.eulerAngles.y:F0}, rings {Named(m.LEvels_Rings, g => g.activeSelf)} ({m.TotalRings}), "
			+ (GameObject.Find("EventSystem") ? "EventSystem made" : "no EventSystem made") + " | " + Line();
	}

	public static string Act(string action)
	{
		// Each tenth of a second is one frame of Step(0.1): "2.5" plays 25 frames, and anything
		// under 0.05 rounds to none.
		if (float.TryParse(action, out var seconds))
			for (int i = 0; i < Math.Round(seconds * 10); i++) MonoBehaviour.Step(0.1f);
		else if (triggers.Any(t => t.CompareTag(action)))
		{
			// The tag is checked against all triggers, inactive ones too, so a hidden zone such as
			// the stunts in freemode reports no active trigger rather than becoming a button
			// lookup.
			var trigger = triggers.FirstOrDefault(t => t.gameObject.activeInHierarchy && t.CompareTag(action));
			if (!trigger) return $"{action}: no active trigger | " + Line();
			manager.player.SendMessage("OnTriggerEnter", trigger);
			MonoBehaviour.Step(0);
		}
		else if (action.StartsWith("tap:"))
		{
			// "tap:1810,1000" gives [1810, 1000]; a missing coordinate throws
			// IndexOutOfRangeException and a non-number FormatException.
			var xy = action.Substring(4).Split(',').Select(float.Parse).ToArray();
			if (!pauseButton.IsRaycastLocationValid(new Vector2(xy[0], xy[1]), null)) return $"{action}: not taken | " + Line();
			return $"{action}: taken, " + Act("pause");
		}
		else
		{
			// a UI Button's OnClick: the manager's public method of that name
			var click = typeof(Level_Loading).GetMethod(action, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			// DeclaredOnly keeps inherited methods such as Invoke from passing as buttons; the
			// call passes no arguments, so a method with parameters throws.
			if (click == null) return $"{action}: no such button, skipped";
			click.Invoke(manager, null);
			// Loading a scene clears every object, so a missing Manager means a load: scene 0 is
			// reported as the menu and any other index is rebuilt by Load.
			if (!GameObject.Find("Manager"))
				return Application.loadedLevel == 0 ? $"{action} | scene 0 (the menu) loaded | timeScale {Time.timeScale} | nextlevelflag {Level_Loading.nextlevelflag}" : $"{action} | " + Load();
		}
		return $"{action} | " + Line();
	}

	static string Line()
	{
		var m = manager;
		var checking = m.player.GetComponent<Checking>();
		// The steering wheel counts as shown only while its Image is enabled as well as the object
		// active.
		var shown = m.Panels.Concat(new[] { m.Setting, m.ColoursPAnel, checking.GlassPanel, checking.Instruction, m.Sterrringgggggggg }).Where(g => g.activeSelf && (g != m.Sterrringgggggggg || g.GetComponent<Image>().enabled));
		var steering = RCC_Settings.Instance.useAccelerometerForSteering ? "tilt" : RCC_Settings.Instance.useSteeringWheelForSteering ? "wheel" : "buttons";
		return $"clock{m.Time_Text.text} | {checking.Lifes.text} | shown {Named(shown, g => true)} | timeScale {Time.timeScale}"
			+ $" | music {Named(new[] { m.GamePlay, m.GamePlay1, m.GamePlay2 }, g => g.GetComponent<AudioSource>().isPlaying)} | steering {steering}"
			+ $" | Coins {PlayerPrefs.GetInt("Coins")}, Level{Menu.Level_No} {PlayerPrefs.GetInt("Level" + Menu.Level_No)} | follow camera at {followCamera.position}";
	}

	static string Named(IEnumerable<GameObject> objects, Func<GameObject, bool> which) => string.Join(",", objects.Where(which).Select(g => g.name));

	static GameObject Music(string name)
	{
		var music = Make(name);
		music.AddComponent<AudioSource>();
		return music;
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject(name);
		made.transform.parent = parent?.transform;
		made.SetActive(active);
		return made;
	}
}
