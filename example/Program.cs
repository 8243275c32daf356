/*
 * Reads commands from standard input, one per line, and lets the first space-separated word pick
 * the action: queue a key, click or message an object, run frames, set a member by reflection, or
 * print objects. Objects are named by slash paths from a root through find. A failing command
 * prints its message, and the loop goes on with the next line.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The engine's part: loads FrontScreen, then plays the game frame by frame from one command a line (README).
public static class Program
{
	public static void Main()
	{
		// Invariant culture makes float.Parse and number printing use a dot on any machine, so
		// "wait 0.5" means half a second.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.register();
		Application.LoadLevel("FrontScreen");
		// The first frame builds FrontScreen from the pending load. The second frame runs Awake,
		// Start and Update on its scripts.
		Engine.Frame();
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				// Script methods run through reflection, which wraps their exceptions, so the
				// inner message is the one the script threw.
				Console.WriteLine((e.InnerException ?? e).Message);
			}
		}
	}

	private static void run(string[] a)
	{
		if (a.Length == 0)
			return;
		switch (a[0])
		{
			case "key":
				// Frame clears the key list at its end, so the key counts only during the next
				// frame that a later command runs.
				Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
				break;
			case "click":
				find(a[1]).SendMessage("OnClick");
				break;
			case "send":
				float number;
				// A fourth word that parses as a number is sent as a float, any other word as a
				// string, and no fourth word as null.
				find(a[1]).SendMessage(a[2], a.Length < 4 ? null : float.TryParse(a[3], out number) ? (object)number : a[3]);
				break;
			case "wait":
				// Runs thirty frames a second, rounded, with at least one: "wait 0.1" runs 3
				// frames and "wait 0" runs 1.
				for (int i = Math.Max(1, (int)Math.Round(float.Parse(a[1]) * 30)); i > 0; i--)
					Engine.Frame();
				break;
			case "set":
				GameObject g = find(a[1]);
				// The transform is not in the components list, so it is matched by the word
				// Transform instead.
				object target = a[2] == "Transform" ? g.transform : g.components.FirstOrDefault(c => c.GetType().Name == a[2]) ?? throw new Exception("no component " + a[2] + " on " + a[1]);
				string[] members = a[3].Split('.');
				foreach (string m in members.Take(members.Length - 1))
					target = ((dynamic)member(target, m)).GetValue(target);
				MemberInfo last = member(target, members.Last());
				Type type = last is FieldInfo ? ((FieldInfo)last).FieldType : ((PropertyInfo)last).PropertyType;
				((dynamic)last).SetValue(target, parse(a[4], type));
				break;
			case "show":
				if (a.Length == 1)
				{
					foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
					{
						UILabel label = o.GetComponent<UILabel>();
						Console.WriteLine(path(o.transform) + (label ? " \"" + label.text + "\"" : ""));
					}
					break;
				}
				GameObject s = find(a[1]);
				Console.WriteLine("active " + s.activeInHierarchy + ", position " + s.transform.position + ", rotation " + s.transform.eulerAngles);
				foreach (Component c in s.components)
					Console.WriteLine(c.GetType().Name + " " + fields(c));
				break;
			default:
				throw new Exception("unknown command " + a[0]);
		}
	}

	// an object by its path from a root, active or not
	private static GameObject find(string path)
	{
		string[] p = path.Split(new[] { '/' }, 2);
		foreach (GameObject g in Engine.objects.Where(g => g.name == p[0] && !g.transform.parent))
		{
			Transform t = p.Length > 1 ? g.transform.FindChild(p[1]) : g.transform;
			if (t)
				return t.gameObject;
		}
		throw new Exception("no object " + path);
	}

	private static MemberInfo member(object target, string name)
	{
		return (MemberInfo)target.GetType().GetField(name) ?? target.GetType().GetProperty(name) ?? throw new Exception("no member " + name + " on " + target.GetType().Name);
	}

	private static object parse(string value, Type type)
	{
		if (type.IsEnum)
			return Enum.Parse(type, value);
		if (type != typeof(Vector3))
			return Convert.ChangeType(value, type);
		// A vector is written as three numbers joined by commas with no spaces, e.g. 0,0,-1000,
		// because spaces split the command.
		float[] f = value.Split(',').Select(float.Parse).ToArray();
		return new Vector3(f[0], f[1], f[2]);
	}

	private static string path(Transform t)
	{
		return (t.parent ? path(t.parent) + "/" : "") + t.gameObject.name;
	}

	private static string fields(object o)
	{
		Type t = o.GetType();
		return "{" + string.Join(", ", t.GetFields().Where(f => f.DeclaringType == t).Select(f => f.Name + " " + text(f.GetValue(o)))
			.Concat(t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + " " + text(p.GetValue(o))))) + "}";
	}

	private static string text(object v)
	{
		if (v == null || v is string || v.GetType().IsValueType)
			return v == null ? "null" : v is string ? "\"" + v + "\"" : v.ToString();
		if (v is Component)
			return ((Component)v).gameObject.name;
		if (v is UnityEngine.Object)
			return ((UnityEngine.Object)v).name;
		if (v is IEnumerable)
			return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(text)) + "]";
		return fields(v);
	}
}
