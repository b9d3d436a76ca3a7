using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start program. It does Unity's host part on the stand-in engine: it loads FirstScene (or the
/// scene named on the command line), then reads commands from standard input, one a line.
/// </summary>
public static class Program
{
	/// <summary>
	/// Only public members are reachable from commands; both static and instance ones are searched,
	/// so "call" and "set" work on either kind.
	/// </summary>
	const BindingFlags Members = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;

	public static void Main (string[] args)
	{
		Scenes.Register();
		// The first argument names the scene to load; with no arguments, FirstScene loads, as the
		// first scene in build order would.
		Host.Load(args.Length > 0 ? args[0] : "FirstScene");
		// A scene started on its own gets the shared scene the game's first scene would have loaded.
		if (LocalAdManager.instance == null)
		{
			Host.Load("GameEssential", true);
		}
		// The first frame runs before any command, as Unity runs it before any input.
		Host.Frame();
		string line;
		// Input ends at the end of the stream or at a line that reads "quit" once trimmed.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			// RemoveEmptyEntries keeps repeated spaces from producing empty words, so a blank line
			// has no words and is skipped without an echo.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			// The echo shows in the output which command produced the lines that follow.
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				// Invoke wraps what the method throws in TargetInvocationException, so the inner
				// message is the useful one. A failed command is reported and the loop goes on.
				Console.WriteLine("cannot " + line.Trim() + ": " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}
	}

	static void Run (string[] w)
	{
		switch (w[0])
		{
		case "wait":
			// The invariant culture makes "0.5" parse the same under every locale.
			Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
			break;
		case "call":
			Type type = FindType(w[1], out string name);
			// Overloads are told apart only by argument count, and the first one with a matching
			// count wins.
			MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == w.Length - 2);
			if (method == null)
			{
				throw new Exception("no public method " + name + " with " + (w.Length - 2) + " arguments");
			}
			object[] values = method.GetParameters().Select((p, i) => Value(w[i + 2], p.ParameterType)).ToArray();
			// An instance method runs on the first active object of that type.
			object result = method.Invoke(method.IsStatic ? null : Target(type), values);
			if (method.ReturnType != typeof(void))
			{
				Console.WriteLine(result);
			}
			break;
		case "set":
			type = FindType(w[1], out name);
			FieldInfo field = type.GetField(name, Members);
			if (field == null)
			{
				throw new Exception("no public field " + name);
			}
			field.SetValue(field.IsStatic ? null : Target(type), Value(w[2], field.FieldType));
			break;
		case "click":
			Button button = Find(w[1]).GetComponent<Button>();
			if (button == null)
			{
				throw new Exception(w[1] + " has no Button");
			}
			// This calls the listeners directly, so the Button's interactable state is not
			// checked.
			button.onClick.Invoke();
			break;
		case "trigger":
			Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>());
			break;
		case "show":
			foreach (GameObject root in Host.Roots)
			{
				Show(root.transform, "");
			}
			break;
		case "prefs":
			foreach (var pref in Host.Prefs)
			{
				Console.WriteLine(pref.Key + " = " + pref.Value);
			}
			break;
		default:
			throw new Exception("unknown command");
		}
	}

	/// <summary>
	/// Splits at the last dot, so "BikeController.crashed" gives the type BikeController and the
	/// member crashed. A namespace-qualified name also works, because FullName is matched too.
	/// </summary>
	static Type FindType (string path, out string member)
	{
		int dot = path.LastIndexOf('.');
		if (dot < 0)
		{
			throw new Exception("write Type.member");
		}
		member = path.Substring(dot + 1);
		string typeName = path.Substring(0, dot);
		// The game's assembly is searched before Host's, and the first match wins.
		Type type = typeof(JCBridge).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes()).FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
		if (type == null)
		{
			throw new Exception("no type " + typeName);
		}
		return type;
	}

	static object Target (Type type)
	{
		Component c = UnityEngine.Object.FindObjectOfType(type);
		if (c == null)
		{
			throw new Exception("no active " + type.Name);
		}
		return c;
	}

	static object Value (string text, Type type)
	{
		// Enums are parsed by name. Everything else goes through Convert, so a bool accepts "true"
		// or "True".
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static GameObject Find (string name)
	{
		GameObject g = Host.Find(name);
		if (g == null)
		{
			throw new Exception("no active object " + name);
		}
		return g;
	}

	static void Show (Transform t, string indent)
	{
		// An inactive object hides its whole subtree.
		if (!t.gameObject.activeSelf)
		{
			return;
		}
		string line = indent + t.name + " " + t.localPosition + " scale " + t.localScale;
		Text text = t.GetComponent<Text>();
		if (text != null)
		{
			line += " \"" + text.text + "\"";
		}
		// RawImage is checked only when the object has no Image.
		Graphic image = (Graphic)t.GetComponent<Image>() ?? t.GetComponent<RawImage>();
		if (image != null && !image.enabled)
		{
			line += " [image disabled]";
		}
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
		{
			Show(t.GetChild(i), indent + "  ");
		}
	}
}
