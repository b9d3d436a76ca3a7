using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, as Unity games do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty stand-in world with the start program's scenes and the game's
/// statics as at launch; what the game and the stand-ins print is kept in Printed.
/// </summary>
public abstract class World : IDisposable
{
	static Dictionary<FieldInfo, object> launch;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected World ()
	{
		Host.Reset();
		if (launch == null)
		{
			launch = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(JCBridge).Assembly.GetTypes())
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition)
					{
						launch[f] = f.GetValue(null);
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> field in launch)
		{
			field.Key.SetValue(null, field.Value);
		}
		Scenes.Register();
		Console.SetOut(output);
	}

	public void Dispose () { Console.SetOut(console); }

	protected string Printed { get { return output.ToString(); } }

	protected int Count (string line) { return Printed.Split(line).Length - 1; }

	/// <summary>Opens a scene as the start program does.</summary>
	protected static void Start (string scene)
	{
		Host.Load(scene);
		if (LocalAdManager.instance == null)
		{
			Host.Load("GameEssential", true);
		}
		Host.Frame();
	}

	protected static void Wait (float seconds) { Host.Run(seconds); }

	protected static GameObject Find (string name) { return Host.Find(name); }

	protected static bool Shown (string name) { return Host.Find(name) != null; }

	protected static string TextOf (string name) { return Find(name).GetComponent<Text>().text; }

	protected static Vector3 Pos (string name) { return Find(name).transform.localPosition; }

	protected static T Get<T> () where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

	protected static void Trigger (string name, string other)
	{
		Find(name).SendMessage("OnTriggerEnter", Find(other).GetComponent<Collider>());
	}

	protected static void Paid () { UM_InAppClient.answerPaid = true; }

	protected static int Pref (string key) { return PlayerPrefs.GetInt(key); }
}
