// Stand-in for the Unity engine's scene: objects, components, transforms, scene loading and the frame loop
// (Step plays the host's part). Only what src/ and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Only a null check here; in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
		public static T FindObjectOfType<T>() where T : Object => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string name, tag;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject(string name) { this.name = name; transform = Add(new Transform()); scene.Add(this); }
		public void SetActive(bool value) => activeSelf = value;
		/// <summary>
		/// Matches the plain name only; Unity's Find also takes a path such as "Parent/Child".
		/// </summary>
		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			// an Image lives on a RectTransform; added before the object is parented
			if (typeof(T) == typeof(UI.Image) && !(transform is RectTransform)) { components.Remove(transform); transform = Add(new RectTransform()); }
			return Add(new T());
		}
		T Add<T>(T c) where T : Component { c.gameObject = this; components.Add(c); return c; }
		/// <summary>
		/// A method no behaviour has is skipped silently, where Unity's SendMessage by default logs
		/// an error for a message with no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value) { foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? transform.children.Where(c => c.gameObject.activeInHierarchy).Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Transform parent { get => parentTransform; set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); } }
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
		[Obsolete] public Transform FindChild(string name) => Find(name);
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException here, whereas Unity throws a
		/// UnityException.
		/// </summary>
		public Transform GetChild(int index) => children[index];
		public void LookAt(Transform target)
		{
			var d = target.position - position;
			rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		bool awoken, started;
		static double now;
		internal static List<(double due, MonoBehaviour b, string method)> invokes = new List<(double, MonoBehaviour, string)>();
		public void Invoke(string methodName, float time) => invokes.Add((now + time, this, methodName));
		public static void print(object message) => Console.WriteLine(message);
		internal void Call(string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		static List<MonoBehaviour> Active() => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

		// One frame of the given seconds: Awake once (the scene load), every due Start, Update, LateUpdate, then the Invokes whose time has come.
		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			while (Active().FirstOrDefault(b => !b.awoken) is MonoBehaviour a) { a.awoken = true; a.Call("Awake"); }
			while (Active().FirstOrDefault(b => b.enabled && !b.started) is MonoBehaviour s) { s.started = true; s.Call("Start"); }
			foreach (var method in new[] { "Update", "LateUpdate" })
				foreach (var b in Active()) if (b.enabled && b.started) b.Call(method);
			foreach (var i in invokes.Where(i => i.due <= now).ToList()) { invokes.Remove(i); i.b.Call(i.method); }
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		[Obsolete] public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// unloads the scene's objects; the host builds the scene it names
		public static void LoadScene(int sceneBuildIndex) { Application.loadedLevel = sceneBuildIndex; GameObject.scene.Clear(); MonoBehaviour.invokes.Clear(); }
	}
}
