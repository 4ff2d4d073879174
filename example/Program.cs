// The start: plays the engine's part for the game's scripts. It opens the main menu, then reads
// commands from standard input, one a line (see README), and prints what they show.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Name of the scene last printed; ShowScene compares against it, so each scene is announced
	/// once, when it becomes active.
	/// </summary>
	static string scene;

	public static void Main()
	{
		Scenes.Register();
		Engine.Start("MainMenu");
		ShowScene();
		string line;
		// Runs until standard input ends; a failing command only prints its error, and the loop
		// goes on to the next line.
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("Error: " + e.Message);
			}
		}
	}

	static void Run(string line)
	{
		// Splits on whitespace but keeps a double-quoted run as one token without its quotes: show
		// "Main Camera" gives [show, Main Camera]. A missing argument throws, and Main reports it.
		string[] a = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		if (a.Length == 0 || a[0].StartsWith("#")) return;
		switch (a[0])
		{
			case "frames": Frames(int.Parse(a[1])); break;
			case "hold": Input.Press(Key(a[1])); break;
			case "release": Input.Release(Key(a[1])); break;
			case "tap": Input.Press(Key(a[1])); Frames(1); Input.Release(Key(a[1])); break;
			case "load": SceneManager.LoadScene(a[1]); Frames(2); break;
			case "call": Call(Find(a[1], a[2]), a[3], a.Skip(4).ToArray()); break;
			case "set": Set(Find(a[1], a[2]), a[3], a[4]); break;
			case "show": Show(Find(a[1])); break;
			case "collide": Collide(Find(a[1]), Find(a[2]), Number(a[3])); break;
			case "move": Move(Find(a[1]).transform, Number(a[2]), Number(a[3])); break;
			default: Console.WriteLine("Unknown command: " + a[0]); break;
		}
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Engine.Frame();
			// Checked after every frame, so a scene change started by a script is reported at the
			// frame it happens.
			ShowScene();
		}
	}

	static void ShowScene()
	{
		string active = SceneManager.GetActiveScene().name;
		if (active != scene) Console.WriteLine("Scene: " + (scene = active));
	}

	static KeyCode Key(string name)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	static float Number(string s)
	{
		// Invariant culture, so 1.5 always reads as one and a half.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string path)
	{
		// GameObject.Find skips inactive objects; a path such as UI_Game/Canvas_Joystick walks the
		// hierarchy from a root object.
		GameObject go = GameObject.Find(path);
		if (!go) throw new ArgumentException("No active object '" + path + "'");
		return go;
	}

	static Component Find(string path, string component)
	{
		// Matches the type's short name exactly; with several components of that type, the first
		// one is used.
		Component c = Find(path).GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == component);
		if (!c) throw new ArgumentException("'" + path + "' has no " + component);
		return c;
	}

	// What a UI button or trigger does: a public method with its arguments.
	static void Call(Component c, string method, string[] args)
	{
		// Picks the first public method with that name and argument count; with none, First throws
		// InvalidOperationException.
		MethodInfo m = c.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == args.Length);
		object[] values = m.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
		// DoNotWrapExceptions lets the method's own exception message reach the Error line instead
		// of a TargetInvocationException.
		m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, values, null);
	}

	// What the inspector or a menu choice does: sets a public field or property.
	static void Set(Component c, string member, string value)
	{
		FieldInfo f = c.GetType().GetField(member);
		PropertyInfo p = c.GetType().GetProperty(member);
		// A field wins over a property of the same name; with neither, p is null and the call
		// throws.
		if (f != null) f.SetValue(c, Parse(value, f.FieldType));
		else p.SetValue(c, Parse(value, p.PropertyType));
	}

	static void Move(Transform t, float x, float y)
	{
		t.position = new Vector3(x, y, t.position.z);
	}

	static object Parse(string s, Type type)
	{
		if (type == typeof(Vector2))
		{
			string[] xy = s.Split(',');
			// Vector2 is written as x,y: 3,-1.5 gives (3, -1.5); other types go through
			// Convert.ChangeType.
			return new Vector2(Number(xy[0]), Number(xy[1]));
		}
		return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + (go.activeSelf ? " (active)" : " (inactive)") + " at " + go.transform.position);
		// Transform is left out because its position is already on the header line.
		foreach (Component c in go.GetComponents<Component>().Where(x => !(x is Transform)))
		{
			// Members declared by Behaviour and Component are left out, so mostly the component's
			// own values show; indexers are skipped, since GetValue would need index arguments.
			var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(Behaviour))
				.Select(f => f.Name + "=" + Format(f.GetValue(c)))
				.Concat(c.GetType().GetProperties().Where(p => p.DeclaringType != typeof(Component) && p.GetIndexParameters().Length == 0)
				.Select(p => p.Name + "=" + Format(p.GetValue(c))));
			Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "") + ": " + string.Join(", ", values));
		}
		for (int i = 0; i < go.transform.childCount; i++)
		{
			Transform child = go.transform.GetChild(i);
			Console.WriteLine("  child " + child.name + (child.gameObject.activeSelf ? "" : " (inactive)"));
		}
	}

	static string Format(object v)
	{
		// Unity objects print by name; a destroyed or missing one tests false and prints null.
		if (v is Object o) return o ? o.name : "null";
		if (v is string s) return s;
		// Dictionaries are checked before IEnumerable so they print as {key: value} pairs.
		if (v is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Format(d[k]))) + "}";
		if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
		if (v is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
		// A struct that does not override ToString prints its public fields recursively, e.g.
		// {x=1, y=2}.
		if (v is ValueType && v.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType == typeof(ValueType))
			return "{" + string.Join(", ", v.GetType().GetFields().Select(x => x.Name + "=" + Format(x.GetValue(v)))) + "}";
		return v == null ? "null" : v.ToString();
	}

	static void Collide(GameObject a, GameObject b, float speed)
	{
		a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b, relativeVelocity = new Vector2(speed, 0f) });
		// b gets the mirrored velocity: speed 4 gives a (4, 0) and b (-4, 0); b is messaged only
		// if it still tests true after a's handlers ran.
		if (b) b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a, relativeVelocity = new Vector2(-speed, 0f) });
	}
}
