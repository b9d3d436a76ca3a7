// Stand-in for the Unity engine's services (UnityEngine): application and scene loading, time,
// input, screen, preferences, logging, camera, audio, animation, physics parts and attributes.
// Sounds, animations and URLs are printed: there is no device here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>The player runs on a desktop.</summary>
		public static bool isMobilePlatform { get { return false; } }
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.RequestLoad(name, false); }
		public static void LoadLevel(int index) { Host.RequestLoad(Host.SceneName(index), false); }
		/// <summary>Leaves loadedLevel and loadedLevelName as they were.</summary>
		public static void LoadLevelAdditive(string name) { Host.RequestLoad(name, true); }
		/// <summary>No browser here: prints the address.</summary>
		public static void OpenURL(string url) { Debug.Log("Application: opens " + url); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>The frame's time times timeScale.</summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; internal set; }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		// The host's input setters, not Unity's API.
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetMousePosition(float x, float y) { mousePosition = new Vector3(x, y, 0); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class Camera : Behaviour
	{
		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject g = Host.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Debug.Log("AudioSource: plays " + Name(clip) + (loop ? " (loop)" : "")); }
		public void Pause() { isPlaying = false; Debug.Log("AudioSource: pauses " + Name(clip)); }
		public void PlayOneShot(AudioClip sound) { Debug.Log("AudioSource: plays " + Name(sound) + " once"); }
		static string Name(AudioClip c) { return c == null ? "nothing" : c.name; }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	/// <summary>Records the clip it plays; there is no animation data.</summary>
	public class Animation : Behaviour
	{
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public void Play(string clipName) { playing = clipName; Debug.Log("Animation: " + name + " plays " + clipName); }
		public AnimationState this[string clipName]
		{
			get
			{
				if (!states.TryGetValue(clipName, out AnimationState s)) states[clipName] = s = new AnimationState();
				return s;
			}
		}
	}

	/// <summary>No physics here: the host delivers OnTriggerEnter.</summary>
	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	[AttributeUsage(AttributeTargets.All)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
