// Plays Unity's part: starts the main menu, runs the frame loop and reads one command a line.
//   <object> <method> [args]   presses a button: calls that public method on the object's components,
//                              an enabled one first
//   wait <seconds>             runs that much time, frame by frame
//   show <object>              prints whether it is active and its Text, Image and Slider values
//   prefs                      prints the saved values
//   quit                       ends
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// Both settings make float.Parse and the "0.00" formats use a dot as the decimal separator
		// whatever the machine's locale, so "wait 0.5" parses the same everywhere.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.on_log = (line, error) => Console.WriteLine((error ? "error: " : "log: ") + line);
		scenes.register();
		Host.load_scene("main_menu");
		// One frame before the first prompt runs Start and a first Update on the menu; load_scene
		// itself only runs Awake and OnEnable.
		Host.frame();
		Console.WriteLine("scene main_menu");
		string line;
		while (!Host.quit_asked && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			// LoadScene only queues a scene, and the frame after the command applies it, so a
			// changed count after that frame means the command switched scenes; the second frame
			// then runs Start in the new scene before the next prompt.
			int loads = Host.scenes_loaded;
			try { command(words); }
			catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
			if (words[0] == "quit") break;
			Host.frame();
			if (Host.scenes_loaded == loads) continue;
			Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Host.frame();
		}
		Console.WriteLine("bye");
	}

	static void command(string[] words)
	{
		switch (words[0])
		{
			case "quit": return;
			case "wait": Host.run(float.Parse(words[1])); return;
			case "prefs":
				foreach (var p in PlayerPrefs.all()) Console.WriteLine(p.Key + " = " + p.Value);
				return;
			case "show": show(find(words[1])); return;
		}
		GameObject target = find(words[0]);
		string[] args = words.Skip(2).ToArray();
		// OrderBy is stable and sorts false before true, so enabled behaviours and plain
		// components keep their order ahead of disabled ones, and the first component with a
		// matching method takes the call.
		foreach (Component c in target.GetComponents(typeof(Component)).OrderBy(c => c is Behaviour b && !b.enabled))
		{
			// Overloads are told apart only by parameter count; the first one listed with that
			// count is used.
			MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == words[1] && x.GetParameters().Length == args.Length);
			if (m == null) continue;
			m.Invoke(c, m.GetParameters().Select((p, i) => convert(args[i], p.ParameterType)).ToArray());
			return;
		}
		Console.WriteLine("error: " + words[0] + " has no button " + words[1] + " taking " + args.Length + " value(s)");
	}

	static GameObject find(string name)
	{
		return Host.find(name) ?? throw new Exception("no object named " + name);
	}

	static object convert(string word, Type type)
	{
		if (type == typeof(int)) return int.Parse(word);
		if (type == typeof(float)) return float.Parse(word);
		if (type == typeof(bool)) return bool.Parse(word);
		if (type == typeof(string)) return word;
		// Any other parameter type names a scene object: a Vector3 takes its position, a
		// GameObject is passed itself, and any other type gets that object's first component of
		// the type, or null.
		GameObject g = find(word);
		if (type == typeof(Vector3)) return g.transform.position;
		return type == typeof(GameObject) ? g : g.GetComponent(type);
	}

	static void show(GameObject g)
	{
		Console.WriteLine(g.name + (g.activeInHierarchy ? " shown" : " hidden") + (g.tag != "Untagged" ? " tag " + g.tag : "")
			+ " at " + g.transform.position);
		var text = g.GetComponent<Text>();
		if (text != null) Console.WriteLine("  text \"" + text.text + "\"");
		var image = g.GetComponent<Image>();
		if (image != null) Console.WriteLine("  image fill " + image.fillAmount.ToString("0.00") + " alpha " + image.color.a.ToString("0.00") + " sprite " + image.sprite?.name);
		var slider = g.GetComponent<Slider>();
		if (slider != null) Console.WriteLine("  slider " + slider.value.ToString("0.00"));
		foreach (Transform child in g.transform) Console.WriteLine("  child " + child.name + (child.gameObject.activeSelf ? " shown" : " hidden"));
	}
}
