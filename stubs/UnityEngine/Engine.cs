// Stand-in for the Unity engine: the frame loop that a host drives, time, input, logging, scenes and the GUI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Engine
{
	public static int exceptions;
	internal static List<(MonoBehaviour owner, string method, float next, float rate)> invokes = new();
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	// A new start: an empty scene and the engine's settings as Unity starts with them.
	public static void Reset()
	{
		Clear();
		Time.timeScale = 1;
		Time.time = Time.unscaledTime = 0;
		Physics.gravity = new Vector3(0, -9.81f, 0);
		Input.held.Clear();
		Input.before.Clear();
		Network.isServer = Network.isClient = false;
		MasterServer.hosts.Clear();
		exceptions = 0;
	}

	// Unloads the scene before another one is built.
	public static void Clear()
	{
		foreach (var g in GameObject.scene) g.inScene = false;
		GameObject.scene.Clear();
		started.Clear();
		invokes.Clear();
		Application.levelToLoad = null;
	}

	// Keeps an object and its children out of the scene, as a prefab.
	public static GameObject Prefab(GameObject g)
	{
		foreach (var o in g.Tree())
		{
			o.inScene = false;
			GameObject.scene.Remove(o);
		}
		return g;
	}

	static List<MonoBehaviour> Behaviours() => GameObject.scene.Where(g => g.activeInHierarchy)
		.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

	static void Run(string method)
	{
		foreach (var b in Behaviours())
			if (started.Contains(b) && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy) b.Call(method);
	}

	internal static void Broadcast(string method, object value = null)
	{
		foreach (var g in GameObject.scene.Where(g => g.activeInHierarchy).ToList()) g.SendMessage(method, value);
	}

	// One frame with the input that the host has set.
	public static void Frame()
	{
		foreach (var a in Input.axes)
			if (a.Value != 0) Input.held.Add(a.Key);
		foreach (var b in Behaviours())
			if (b.enabled && started.Add(b))
			{
				b.Call("Main");
				b.Call("Start");
			}
		Run("Update");
		Run("FixedUpdate");
		Physics.Step(Time.deltaTime);
		for (var i = 0; i < invokes.Count; i++)
			if (invokes[i].next <= Time.time + 1e-4f && invokes[i].owner.gameObject.inScene)
			{
				invokes[i] = (invokes[i].owner, invokes[i].method, invokes[i].next + invokes[i].rate, invokes[i].rate);
				invokes[i].owner.Call(invokes[i].method);
			}
		GUI.buttons.Clear();
		Run("OnGUI");
		Time.time += Time.deltaTime;
		Time.unscaledTime += 0.02f;
		Input.before = Input.held;
		Input.held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		Input.axes.Clear();
		GUI.click = null;
	}
}

public static class Time
{
	public static float timeScale = 1;
	public static float deltaTime => 0.02f * timeScale;
	public static float time, unscaledTime;
}

public enum KeyCode { Y, H, Space, F, T, G, LeftShift, LeftControl }

// The host says which keys and buttons are held this frame, by name, and which axis has which value.
public static class Input
{
	public static HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
	internal static HashSet<string> before = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
	public static Dictionary<string, float> axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
	public static Vector3 mousePosition;

	public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
	public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
	public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
	public static bool GetKeyUp(KeyCode key) => before.Contains(key.ToString()) && !held.Contains(key.ToString());
	public static bool GetButton(string name) => held.Contains(name);
	public static bool GetButtonDown(string name) => GetKeyDown(name);
	public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

// The host loads the scene that LoadLevel names once the frame is over.
public static class Application
{
	public static string levelToLoad;
	public static void LoadLevel(string name) => levelToLoad = name;
}

public static class Screen
{
	public static int width = 800, height = 600;
	public static bool lockCursor;
}

// The buttons drawn in this frame, and the host's click of this frame, in GUI coordinates.
public static class GUI
{
	public static List<string> buttons = new List<string>();
	public static Vector3? click;

	public static bool Button(Rect position, string text)
	{
		buttons.Add(text + " " + position);
		return click is Vector3 c && position.Contains(c);
	}
}
