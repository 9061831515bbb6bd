/*
 * Turns each line of text into one player action on the running scene: the first word picks the
 * action, and the rest names an object path, a component type with a method, or a value. Call,
 * click, touch, key and scene advance the engine one step afterwards, so their effects land before
 * the next line runs. Wait runs the engine for a given amount. Call and Click find components by
 * short type name among all components, active ones first, and bring string arguments to the
 * needed types through Convert.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The player's hands: each command does what a touch, a key or an inspector-bound button does in the game.
class Commands
{
	readonly TextWriter output;
	static readonly Assembly game = typeof(LoadingSceneManager).Assembly;

	public Commands(TextWriter output) { this.output = output; }

	public void Execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Everything after the command word, with inner spaces kept: for "type NameInput  New
		// name" this is "NameInput  New name", and the type case then cuts off the object name so
		// the value set is "New name".
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try
		{
			switch (words[0])
			{
				case "call": Call(words[1], words.Skip(2).ToArray()); Engine.Step(); break;
				case "click": Click(words[1], words.Skip(2).ToArray()); Engine.Step(); break;
				case "type": GameObject.Find(words[1]).GetComponent<UIInput>().value = rest.Substring(words[1].Length).Trim(); break;
				case "slide": GameObject.Find(words[1]).GetComponent<UISlider>().value = float.Parse(words[2], CultureInfo.InvariantCulture); break;
				case "touch": Input.TouchObject(TouchTarget(GameObject.Find(rest))); Engine.Step(); break;
				case "key": Input.PressKey(Enum.Parse<KeyCode>(rest, true)); Engine.Step(); break;
				case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				case "scene": Engine.LoadScene(rest); Engine.Step(); break;
				case "show": Show(GameObject.Find(rest).transform, ""); break;
				case "quit": Engine.QuitRequested = true; break;
				default: output.WriteLine("Unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is not TargetInvocationException)
		{
			Engine.LogException(e);
		}
	}

	static Component FindComponent(string typeName) =>
		Engine.AllComponents().Where(c => c.GetType().Name == typeName).OrderByDescending(c => c.gameObject.activeInHierarchy).FirstOrDefault();

	void Call(string target, string[] args)
	{
		// The last dot splits the type from the method, so "Shop.Open 3" gives type Shop, method
		// Open and one argument "3".
		int dot = target.LastIndexOf('.');
		string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
		Component c = FindComponent(typeName) ?? throw new ArgumentException("No " + typeName + " in the scene");
		// Overloads are told apart only by parameter count; the first public instance method with
		// that name and count is used.
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
			.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length) ?? throw new MissingMethodException(typeName, method);
		object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
		try { m.Invoke(c, values); }
		catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
	}

	void Click(string target, string[] fields)
	{
		// A name that matches a Component type in the game assembly is treated as a button type;
		// any other name is a GameObject path.
		Type type = game.GetTypes().FirstOrDefault(t => t.Name == target && typeof(Component).IsAssignableFrom(t));
		GameObject go;
		if (type != null)
		{
			// Of a list of buttons of that type (rows), the one that already carries those field values is pressed.
			// A field of a field (offer.offerCode=4) picks a row by what it carries.
			bool Carries(object o, string f)
			{
				FieldInfo fi = null;
				// Each dotted step reads a field, public or not, from the previous value. The text
				// after = is converted to the last field's type and compared with Equals, so
				// "offer.offerCode=4" matches when that int is 4.
				foreach (string p in f.Split('=')[0].Split('.')) { fi = o.GetType().GetField(p, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); o = fi.GetValue(o); }
				return Equals(o, Convert(f.Split('=', 2)[1], fi.FieldType));
			}
			Component c = Engine.AllComponents().Where(x => x.GetType() == type && fields.All(f => Carries(x, f)))
				.OrderByDescending(x => x.gameObject.activeInHierarchy).FirstOrDefault();
			bool made = c == null;
			if (made)
			{
				// A button that no object carries yet is put into the scene, its fields set as the inspector would (before its Awake).
				go = new GameObject(target);
				// Added while inactive so the field values set below are in place when the object
				// is switched on after them.
				go.SetActive(false);
				c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
			}
			go = c.gameObject;
			if (made) foreach (string f in fields)
			{
				string[] kv = f.Split('=', 2);
				FieldInfo fi = type.GetField(kv[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				fi.SetValue(c, Convert(kv[1], fi.FieldType));
			}
			if (made) go.SetActive(true);
		}
		else go = GameObject.Find(target);
		// A hidden button can't be touched.
		if (!go.activeInHierarchy) { output.WriteLine(target + " is hidden"); return; }
		// Press down, release, then click, in the order a real tap sends them; objects without
		// these handlers ignore the messages.
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	static object Convert(string s, Type t)
	{
		if (t == typeof(string)) return s;
		if (t == typeof(GameObject)) return GameObject.Find(s);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		// Enums parse by name or number, ignoring case; other types go through ChangeType with the
		// invariant culture, so "0.5" becomes 0.5f whatever the machine's culture.
		return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	// A touch on a country of the globe lands on one of its colliders.
	static GameObject TouchTarget(GameObject go) =>
		go.GetComponents<CountryCollider>().Length > 0 ? go.transform.GetChild(0).GetChild(0).gameObject : go;

	void Show(Transform t, string path)
	{
		path = path.Length == 0 ? t.gameObject.name : path + "/" + t.gameObject.name;
		foreach (UILabel label in t.gameObject.GetComponents<UILabel>())
			output.WriteLine(path + " = " + (label.text ?? "").Replace("\n", "\\n") + (t.gameObject.activeInHierarchy ? "" : " [hidden]"));
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path);
	}
}
