// Stand-in for the Unity engine's value types, time, prefs, logging, components and UI types: only what src/ and the start call.
// Quaternion keeps its Euler angles (degrees) and rotates in Unity's order: z, then x, then y.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		Vector3 angles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { angles = new Vector3(x, y, z) };
		public Vector3 eulerAngles => new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
		static float Wrap(float a) => (a % 360 + 360) % 360;
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double r = Math.PI / 180, z = q.angles.z * r, x = q.angles.x * r, y = q.angles.y * r;
			double x1 = v.x * Math.Cos(z) - v.y * Math.Sin(z), y1 = v.x * Math.Sin(z) + v.y * Math.Cos(z);
			double y2 = y1 * Math.Cos(x) - v.z * Math.Sin(x), z2 = y1 * Math.Sin(x) + v.z * Math.Cos(x);
			return new Vector3((float)(x1 * Math.Cos(y) + z2 * Math.Sin(y)), (float)y2, (float)(z2 * Math.Cos(y) - x1 * Math.Sin(y)));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
		}
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	/// <summary>
	/// deltaTime is a writable field that Step sets, where Unity's is read-only and set by the
	/// engine.
	/// </summary>
	public static class Time { public static float timeScale = 1, deltaTime; }

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which saves them to disk
		/// between runs.
		/// </summary>
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Debug { public static void LogError(object message) => Console.Error.WriteLine(message); }
	public class UnityException : Exception { }
	public class SerializeFieldAttribute : Attribute { }

	public class Camera : Behaviour { }
	public class Collider : Component { }
	public class Material : Object { }
	public class Rigidbody : Component { public bool isKinematic; }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Texture2D : Object
	{
		public int width, height;
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public void SetPixels(Color[] colors) => pixels = colors;
		/// <summary>
		/// Returns the Color array as it was set, where Unity's GetPixels32 returns Color32 values.
		/// </summary>
		public Color[] GetPixels32() => pixels;
		// bilinear between the four nearest pixel centres, the texture repeating
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int i = (int)Math.Floor(x), j = (int)Math.Floor(y);
			Color Pixel(int px, int py) => pixels[(py % height + height) % height * width + (px % width + width) % width];
			Color Lerp(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
			return Lerp(Lerp(Pixel(i, j), Pixel(i + 1, j), x - i), Lerp(Pixel(i, j + 1), Pixel(i + 1, j + 1), x - i), y - j);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
	}

	/// <summary>
	/// The pivot is derived from the rect and cannot be set, whereas in Unity the pivot is settable
	/// and places the rect.
	/// </summary>
	public class RectTransform : Transform { public Rect rect; public Vector2 pivot => new Vector2(-rect.x / rect.width, -rect.y / rect.height); }

	public static class RectTransformUtility
	{
		// an overlay canvas (no camera): the point less the rectangle's position
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }

	public class Image : Behaviour
	{
		public Sprite sprite;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
	public class StandaloneInputModule : Behaviour { public bool forceModuleActive; }
}
