// Stand-in for Unity, runtime services: time, input, settings, quitting, logging, vectors, sound (a clip that plays prints its name), animation.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// deltaTime stays at 0.02, unlike Unity, where it changes from frame to frame.
/// </summary>
public static class Time { public static float time, deltaTime = 0.02f; }

// Set by the host each frame.
public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> buttonsDown = new();
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Settings live only in memory and are lost when the process ends, unlike Unity, which writes
    /// PlayerPrefs to storage.
    /// </summary>
    static Dictionary<string, string> values = new();
    public static string GetString(string key, string defaultValue) => values.GetValueOrDefault(key, defaultValue);
    public static void SetString(string key, string value) => values[key] = value;
    public static void DeleteAll() => values.Clear();
}

public static class Application
{
    public static bool quitRequested;
    public static void Quit() => quitRequested = true;
}

public static class Debug { public static void Log(object message) => System.Console.WriteLine(message); }

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z = 0)
{
    public static Vector3 right => new(1, 0);
    public static Vector3 up => new(0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Quaternion { public static Quaternion identity => new(); }

public static class Mathf { public static float Abs(float f) => System.Math.Abs(f); }

public class Sprite : Object { }
public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; PlayOneShot(clip); }
    public void Pause() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("plays " + clip.name);
}

public class Animator : Behaviour
{
    Dictionary<string, bool> values = new();
    public void SetBool(string name, bool value) => values[name] = value;
    public bool GetBool(string name) => values.GetValueOrDefault(name);
}

public class SpriteRenderer : Component { public bool enabled = true; }
