// Stand-in for the Unity engine, continued: math, time, input, prefs, JSON, resources, logging,
// camera, sound, attributes, and one-liners for the types UniRx names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 down => new Vector2(0, -1);
	public static Vector2 operator +(Vector2 a, Vector2 b) => (Vector3)a + (Vector3)b;
	public static Vector2 operator *(Vector2 a, float d) => (Vector3)a * d;
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 one => new Vector3(1, 1, 1);
	public float magnitude => MathF.Sqrt(Dot(this, this));
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
	public float x, y, z, w;

	public static Quaternion FromToRotation(Vector3 from, Vector3 to)
	{
		var axis = Vector3.Cross(from, to);
		var angle = MathF.Atan2(axis.magnitude, Vector3.Dot(from, to));
		if (axis.magnitude < 1e-6f) axis = new Vector3(0, 0, 1);
		axis = axis * (MathF.Sin(angle / 2) / axis.magnitude);
		return new Quaternion { x = axis.x, y = axis.y, z = axis.z, w = MathF.Cos(angle / 2) };
	}

	// Degrees, 0 to 360, in the engine's order: z, then x, then y.
	public Vector3 eulerAngles => new Vector3(
		Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
		Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
		Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

	static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white => new Color(1, 1, 1);
}

public static class Mathf
{
	public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
}

public static class Random
{
	static readonly System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
	public static float deltaTime, unscaledDeltaTime, time, unscaledTime, fixedTime, timeScale = 1;
	public static int frameCount;
}

// Set by the host; a frame turns changes of mouseHeld (button 0) into down and up.
public static class Input
{
	public static Vector3 mousePosition;
	public static bool mouseHeld;
	static bool held, down, up;

	internal static void Step()
	{
		down = mouseHeld && !held;
		up = !mouseHeld && held;
		held = mouseHeld;
	}

	/// <summary>
	/// Only button 0 is tracked in this stub, so any other button is never down or up, unlike
	/// Unity, which also reports buttons 1 and 2.
	/// </summary>
	public static bool GetMouseButtonDown(int button) => button == 0 && down;
	public static bool GetMouseButtonUp(int button) => button == 0 && up;
}

public class Camera : Behaviour
{
	/// <summary>
	/// Returns any camera found, unlike Unity, which returns the first enabled camera tagged
	/// MainCamera.
	/// </summary>
	public static Camera main => Object.FindObjectOfType<Camera>();
	// Orthographic, a pixel a unit, on a 1080x1920 screen.
	public Vector3 WorldToScreenPoint(Vector3 p) => p - transform.position + new Vector3(540, 960);
}

public static class PlayerPrefs
{
	/// <summary>
	/// Values live only in memory for the process, unlike Unity, which keeps them between runs;
	/// only ints are stored.
	/// </summary>
	static readonly Dictionary<string, int> ints = new();
	public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
	public static void SetInt(string key, int value) => ints[key] = value;
	public static void DeleteAll() => ints.Clear();
}

public static class JsonUtility
{
	internal static readonly JsonSerializerOptions options = new() { IncludeFields = true };
	public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
}

// An asset is a JSON file in Resources/.
public static class Resources
{
	public static T Load<T>(string path) where T : Object
	{
		var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
		if (!File.Exists(file)) return null;
		var asset = (T)JsonSerializer.Deserialize(File.ReadAllText(file), typeof(T), JsonUtility.options);
		asset.name = Path.GetFileName(path);
		return asset;
	}
}

public static class Debug
{
	/// <summary>
	/// Always true here; in Unity it is true in the Editor but, in a player, only for development
	/// builds.
	/// </summary>
	public static bool isDebugBuild => true;
	public static void Log(object message) => Console.WriteLine(message);
	public static void LogWarning(object message) => Log(message);
	public static void LogError(object message) => Console.Error.WriteLine(message);
	public static void LogException(Exception exception) => LogError(exception);
}

public class CanvasGroup : Behaviour { public float alpha = 1; }
public class Collider : Component { }
public class Sprite : Object { }
public class AudioClip : Object { }
// No sound device here.
public class AudioSource : Behaviour { public void PlayOneShot(AudioClip clip) { } }

public class SerializeField : Attribute { }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public class CreateAssetMenuAttribute : Attribute { public string menuName, fileName; }
public class DisallowMultipleComponent : Attribute { }
public class RequireComponent : Attribute { public readonly Type type; public RequireComponent(Type type) { this.type = type; } }

public struct Vector4 { public float x, y, z, w; }
public struct Rect { public float x, y, width, height; }
public struct Bounds { public Vector3 center, extents; }
public struct Color32 { public byte r, g, b, a; }
public struct AnimatorStateInfo { }
public class AnimationCurve { }
public class Animator : Behaviour { }
public class Collider2D : Component { }
public class Collision { }
public class Collision2D { }
public class Joint2D : Component { }
public class WaitForFixedUpdate : YieldInstruction { }
public class WaitForEndOfFrame : YieldInstruction { }
/// <summary>
/// The seconds are dropped in this stub, unlike Unity, which resumes the coroutine after that much
/// scaled time.
/// </summary>
public class WaitForSeconds : YieldInstruction { public WaitForSeconds(float seconds) { } }
public class AsyncOperation : YieldInstruction { }
public class WWW { }
