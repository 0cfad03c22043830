/*
 * Drives the race the way Race.Main does, through Race.Load and Race.Act, and checks the manager's
 * objects, the panels, Time.timeScale, PlayerPrefs and the follow camera. Menu, Race, the scene
 * list, Time, PlayerPrefs and Checking.lives are static and shared, so each test begins with a
 * load that clears the scene. The assembly attribute turns off parallel test runs for the same
 * reason. A load does not clear PlayerPrefs, so values such as Coins carry over from test to test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Level 4, car 2 and no freemode unless told otherwise; the Menu statics must be set before
	/// Race.Load reads them.
	/// </summary>
	static Level_Loading Load(int level = 4, int car = 2, int freemode = 0)
	{
		(Menu.Level_No, Menu.CAr, Menu.Freemode) = (level, car, freemode);
		Race.Load();
		return Race.manager;
	}

	[Fact]
	public void LevelStartPutsTheChosenCarAtTheLevelsStart()
	{
		var m = Load();
		Assert.Equal(new[] { false, false, true, false, false }, m.Cars.Select(c => c.activeSelf));
		Assert.Equal(m.Player_Positions[3].transform.position, m.player.transform.position);
		Assert.Equal(m.Player_Positions[3].transform.rotation, m.player.transform.rotation);
		Assert.Equal(new[] { "Rings4" }, m.LEvels_Rings.Where(r => r.activeSelf).Select(r => r.name));
		Assert.Equal((7, " 03 : 00"), (m.TotalRings, m.Time_Text.text));
		Assert.Same(m.player.transform, m.MainCam.GetComponent<RCC_Camera>().playerCar);
		Assert.True(m.GamePlay1.GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(GameObject.Find("Stunts"));
	}

	[Fact]
	public void FreemodeHidesTheStunts()
	{
		Load(freemode: 1);
		Assert.Null(GameObject.Find("Stunts"));
		Assert.StartsWith("DumDum: no active trigger", Race.Act("DumDum"));
		Assert.Equal(2, Checking.lives);
	}

	[Fact]
	public void ClockCountsDownAndTheFinishCompletesTheLevel()
	{
		var m = Load();
		// Read first, as coins earned in other tests stay in PlayerPrefs.
		int coins = PlayerPrefs.GetInt("Coins");
		Race.Act("2.5");
		// 25 frames take 180 s down to 177.5, which the test expects shown as 02 : 57.
		Assert.Equal(" 02 : 57", m.Time_Text.text);
		Race.Act("LevelComplete");
		Assert.Equal((true, false), (m.Panels[1].activeSelf, m.Panels[0].activeSelf));
		Assert.Equal((4, coins + 50), (PlayerPrefs.GetInt("Level4"), PlayerPrefs.GetInt("Coins")));
		Assert.False(m.MainCam.GetComponent<RCC_Camera>().enabled);
		// Five more seconds after the finish must leave the manager disabled and the clock where
		// it stopped.
		Race.Act("5");
		Assert.Equal((false, " 02 : 57"), (m.enabled, m.Time_Text.text));
	}

	[Fact]
	public void LevelFailsOnTheFailTriggerWhenTheClockRunsOutAndWhenTheLivesRunOut()
	{
		// Three routes to failure; the check before each action also proves one DumDum alone does
		// not fail the level.
		foreach (var actions in new[] { new[] { "LevelFail" }, new[] { "181" }, new[] { "DumDum", "DumDum1" } })
		{
			var m = Load();
			foreach (var action in actions)
			{
				Assert.False(m.Panels[2].activeSelf);
				Race.Act(action);
			}
			Assert.Equal((true, false, false, false), (m.Panels[2].activeSelf, m.Panels[0].activeSelf, m.MainCam.GetComponent<RCC_Camera>().enabled, m.enabled));
		}
	}

	[Fact]
	public void DrumsFallAndObstaclesCostALife()
	{
		var m = Load();
		var stunts = GameObject.Find("Stunts").transform;
		var checking = m.player.GetComponent<Checking>();
		// "Drums" is the Ramp's tag, not a drums object.
		Race.Act("Drums");
		Assert.All(new[] { "Drums", "Drums1" }.SelectMany(d => Enumerable.Range(0, 4).Select(stunts.Find(d).GetChild)), drum => Assert.False(drum.GetComponent<Rigidbody>().isKinematic));
		Race.Act("DumDum");
		Assert.Equal((false, true, "Lifes: 1"), (stunts.Find("DumDum").gameObject.activeSelf, checking.GlassPanel.activeSelf, checking.Lifes.text));
		Race.Act("2.5");
		Assert.False(checking.GlassPanel.activeSelf);
		// The sign's panel is expected up after three seconds and gone 1.5 seconds later.
		Race.Act("Instruction");
		Race.Act("3");
		Assert.True(checking.Instruction.activeSelf);
		Race.Act("1.5");
		Assert.False(checking.Instruction.activeSelf);
	}

	[Fact]
	public void PauseStopsTheRaceAndResumeGoesOn()
	{
		var m = Load();
		Race.Act("pause");
		Assert.Equal((true, false, 0f), (m.Panels[3].activeSelf, m.Panels[0].activeSelf, Time.timeScale));
		Race.Act("2");
		// Step scales each frame by timeScale, so at 0 the 20 frames carry no time and the clock
		// stays at three minutes.
		Assert.Equal(" 03 : 00", m.Time_Text.text);
		Race.Act("playGame");
		Assert.Equal((false, true, 1f), (m.Panels[3].activeSelf, m.Panels[0].activeSelf, Time.timeScale));
	}

	[Fact]
	public void RestartLoadsTheRaceAgainAndHomeAndNextLevelLoadTheMenu()
	{
		var m = Load();
		// A lost life and ten seconds, then Restart must give a new manager with a full clock, two
		// lives and timeScale 1.
		foreach (var action in new[] { "DumDum", "10", "pause", "Restart" }) Race.Act(action);
		Assert.NotSame(m, Race.manager);
		Assert.Equal((1, " 03 : 00", 2, 1f), (Application.loadedLevel, Race.manager.Time_Text.text, Checking.lives, Time.timeScale));
		Race.Act("pause");
		Race.Act("Home");
		Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
		Assert.Null(GameObject.Find("Manager"));
		Load();
		Race.Act("pause");
		Race.Act("NextLevel");
		Assert.Equal((0, 1, false, 1f), (Application.loadedLevel, Level_Loading.nextlevelflag, Level_Loading.AddCheck, Time.timeScale));
	}

	[Fact]
	public void MusicButtonsPlayOneTrackEach()
	{
		var m = Load();
		var tracks = new[] { m.GamePlay, m.GamePlay1, m.GamePlay2 };
		for (int i = 0; i < 3; i++)
		{
			Race.Act("Music" + (i + 1));
			Assert.Equal(tracks.Select(t => t == tracks[i]), tracks.Select(t => t.GetComponent<AudioSource>().isPlaying));
		}
	}

	[Fact]
	public void ColoursPanelHidesTheWheelAndStopsTimeUntilDrive()
	{
		var m = Load();
		var wheel = m.Sterrringgggggggg.GetComponent<Image>();
		Race.Act("SettingsButton");
		Assert.Equal((false, true, 0f), (wheel.enabled, m.ColoursPAnel.activeSelf, Time.timeScale));
		Race.Act("Drive");
		Assert.Equal((true, false, 1f), (wheel.enabled, m.ColoursPAnel.activeSelf, Time.timeScale));
	}

	[Fact]
	public void SteeringChoiceSetsTheCarControllerAndClosesTheSettings()
	{
		var m = Load();
		// Each button is a manager method name; the first flag is tilt, the second the steering
		// wheel.
		foreach (var (button, tilt, wheel) in new[] { ("tailt", true, false), ("steeringControl", false, true), ("uicontrollbutton", false, false) })
		{
			Race.Act("Controls");
			Assert.True(m.Setting.activeSelf);
			Race.Act(button);
			Assert.Equal((false, tilt, wheel), (m.Setting.activeSelf, RCC_Settings.Instance.useAccelerometerForSteering, RCC_Settings.Instance.useSteeringWheelForSteering));
		}
	}

	[Fact]
	public void EventSystemCheckerMakesAnEventSystemOnlyWhenTheSceneHasNone()
	{
		Load();
		var made = GameObject.Find("EventSystem");
		Assert.NotNull(made.GetComponent<EventSystem>());
		Assert.True(made.GetComponent<StandaloneInputModule>().forceModuleActive);

		// A hand-built scene that already has an EventSystem: after its first frame no object
		// named EventSystem may appear.
		SceneManager.LoadScene(1);
		new GameObject("Existing").AddComponent<EventSystem>();
		new GameObject("Canvas").AddComponent<EventSystemChecker>();
		MonoBehaviour.Step(0);
		Assert.Null(GameObject.Find("EventSystem"));
	}

	[Fact]
	public void AlphaMaskTakesTapsOnOpaquePixelsOnlyAndNeedsATexture()
	{
		Load();
		// Measured from the button's centre at 1850, 1880 is 30 to the right, in the transparent
		// half, and 1810 is 40 to the left, in the opaque half.
		Assert.StartsWith("tap:1880,1000: not taken", Race.Act("tap:1880,1000"));
		Assert.Equal(1f, Time.timeScale);
		Assert.StartsWith("tap:1810,1000: taken", Race.Act("tap:1810,1000"));
		Assert.Equal(0f, Time.timeScale);

		var errors = new StringWriter();
		// Debug.LogError writes to standard error, so it is captured here; the expected message is
		// matched character for character.
		Console.SetError(errors);
		Race.pauseButton.GetComponent<Image>().sprite = new Sprite();
		// Start is called by hand, since Step starts each behaviour only once.
		Race.pauseButton.Start();
		Assert.Contains("This script need an Image with a readbale Texture2D to work.", errors.ToString());
	}

	[Fact]
	public void FollowCameraSettlesBehindAndAboveTheCarLookingAtIt()
	{
		var car = Load().player.transform;
		// A SmoothFollow with no target set must stay where it was put.
		var idle = new GameObject("Idle").AddComponent<SmoothFollow>();
		idle.transform.position = new Vector3(1, 2, 3);
		Race.Act("10");
		// Expected spot: ten units back along the car's heading and five above, pitched atan2(5,
		// 10), about 26.6 degrees, down at the car.
		var behind = car.position - car.rotation * Vector3.forward * 10;
		var at = Race.followCamera.position;
		Assert.Equal(behind.x, at.x, 2);
		Assert.Equal(car.position.y + 5, at.y, 2);
		Assert.Equal(behind.z, at.z, 2);
		Assert.Equal(car.eulerAngles.y, Race.followCamera.eulerAngles.y, 1);
		Assert.Equal(Math.Atan2(5, 10) * 180 / Math.PI, Race.followCamera.eulerAngles.x, 1);
		Assert.Equal(new Vector3(1, 2, 3), idle.transform.position);
	}
}
