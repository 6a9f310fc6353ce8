/*
 * Runs the game in a console in place of the engine's host. It builds the scene and runs two
 * frames, then reads commands one line at a time until input ends. A command calls a method, sets
 * a field, presses a GUI button or waits. Calls and sets go by reflection to a component of a
 * named active GameObject, or else to the static members of a type with that name. After each
 * command, one frame runs and the visible state is printed. An error is printed and the loop goes
 * on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

/// <summary>
/// The start: does the host's part. It builds the scene, runs its frames, takes the player's input
/// as typed lines and prints what the screen shows after each.
/// </summary>
public static class Program {
	/// <summary>
	/// One frame is 1/32 of a second (0.03125), so waiting one second runs 32 frames.
	/// </summary>
	public const float FRAME = 1f / 32;
	/// <summary>
	/// Lets reflection reach private and static members too, so commands can touch any field or
	/// method.
	/// </summary>
	const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	static readonly string[] SCREENS = { "MainMenu", "MainMenuPanel", "RateWindow", "FeedbackDialog" };

	public static void Main () {
		start();
		Console.WriteLine(screen());
		for (string line; (line = Console.ReadLine()) != null;) {
			Console.WriteLine("> " + line);
			try {
				type(line);
			} catch (Exception e) {
				// Invoke wraps what the method throws in a TargetInvocationException, so the inner
				// exception's message is the one shown.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
			Console.WriteLine(screen());
		}
	}

	public static void start () {
		Scene.build();
		// The first frame wakes and starts the scene. The second starts components added during
		// the first, such as the state that Global.Start pushes.
		MonoBehaviour.runFrame(FRAME);
		MonoBehaviour.runFrame(FRAME);
	}

	/// <summary>
	/// "name method args", "set name field.path value", "press label" or "wait seconds"; then a frame runs.
	/// </summary>
	public static void type (string line) {
		// Repeated spaces are dropped. A blank line leaves no words, so words[0] throws and the
		// loop reports it.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "wait") {
			// Frames run until the clock reaches the end. For "wait 0.1", three frames reach only
			// 0.09375, so a fourth runs. A wait adds no extra frame after it.
			for (float end = Time.time + float.Parse(words[1], CultureInfo.InvariantCulture); Time.time < end;) {
				MonoBehaviour.runFrame(FRAME);
			}
			return;
		}
		if (words[0] == "press") {
			// GUILayout.Button matches this label during the next frame's OnGUI, and runFrame
			// clears it afterwards, so a press lasts one frame.
			GUILayout.pressed = string.Join(" ", words.Skip(1));
		} else if (words[0] == "set") {
			set(words[1], words[2].Split('.'), string.Join(" ", words.Skip(3)));
		} else {
			call(words[0], words[1], words.Skip(2).ToArray());
		}
		MonoBehaviour.runFrame(FRAME);
	}

	static void set (string name, string[] path, string value) {
		GameObject go = GameObject.Find(name);
		// Takes the first component of the named active object that has a field named after the
		// path's first part. With no such object or component, the name is read as a type and the
		// field is set statically.
		object target = go == null ? null : go.components.FirstOrDefault(c => c.GetType().GetField(path[0], ANY) != null);
		Type type = target == null ? findType(name) : target.GetType();
		// Walks every part but the last. For example, "set Global playerManager.playerLevel 3"
		// reaches the PlayerManager and then sets its playerLevel to 3.
		for (int i = 0; i < path.Length - 1; i++) {
			target = type.GetField(path[i], ANY).GetValue(target);
			type = target.GetType();
		}
		FieldInfo field = type.GetField(path[path.Length - 1], ANY);
		field.SetValue(target, convert(value, field.FieldType));
	}

	static void call (string name, string method, string[] args) {
		GameObject go = GameObject.Find(name);
		IEnumerable<object> targets = go == null ? new object[0] : go.components;
		// Takes the first component with a fitting method. With none, the method is looked up on
		// the type named name and invoked with a null target.
		object target = targets.FirstOrDefault(c => find(c.GetType(), method, args.Length) != null);
		MethodInfo m = find(target == null ? findType(name) : target.GetType(), method, args.Length);
		// For a generic method, the first word names its type argument and is not passed on as an
		// argument.
		if (m.IsGenericMethodDefinition) {
			m = m.MakeGenericMethod(findType(args[0]));
			args = args.Skip(1).ToArray();
		}
		// A parameter with no word gets its default value, or else null, as callbacks left off do.
		object[] values = m.GetParameters().Select((p, i) => i < args.Length ? convert(args[i], p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
		object result = m.Invoke(target, values);
		// A returned enumerator runs as a coroutine on the target if it is a MonoBehaviour, or
		// else on Global.instance.
		if (result is IEnumerator) {
			(target as MonoBehaviour ?? Global.instance).StartCoroutine((IEnumerator)result);
		} else if (m.ReturnType != typeof(void)) {
			Console.WriteLine("= " + result);
		}
	}

	static MethodInfo find (Type type, string method, int count) {
		return type.GetMethods(ANY).FirstOrDefault(m => {
			int n = count - (m.IsGenericMethodDefinition ? 1 : 0);
			ParameterInfo[] parameters = m.GetParameters();
			// A method fits when it has at least as many parameters as words and requires no more
			// than that many, with delegate parameters counted as optional. For example, f(int a,
			// Action b) fits one word. The first fit found wins.
			return m.Name == method && n <= parameters.Length && parameters.Count(p => !p.HasDefaultValue && !typeof(Delegate).IsAssignableFrom(p.ParameterType)) <= n;
		});
	}

	static Type findType (string name) {
		// First throws if neither assembly has a type with this simple name.
		return new[] { typeof(Global).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes()).First(t => t.Name == name);
	}

	/// <summary>
	/// A word to the parameter's type: a number, true/false, an enum name, a comma list for a List,
	/// a GameObject's name for a component; "null" and callbacks give null.
	/// </summary>
	static object convert (string word, Type type) {
		// Checked first, so "null" works for any type and a delegate never parses its word.
		if (word == "null" || typeof(Delegate).IsAssignableFrom(type)) {
			return null;
		}
		if (type.IsEnum) {
			return Enum.Parse(type, word);
		}
		if (type == typeof(GameObject)) {
			return GameObject.Find(word);
		}
		if (typeof(Component).IsAssignableFrom(type)) {
			// Gives the named active object's first component of that type. An unknown name
			// throws.
			return GameObject.Find(word).GetComponent(type);
		}
		// Any generic type is taken as a list of its first type argument. For example, "1,2" for
		// List<int> gives [1, 2].
		if (type.IsGenericType) {
			IList list = (IList)Activator.CreateInstance(type);
			foreach (string item in word.Split(',')) {
				list.Add(convert(item, type.GetGenericArguments()[0]));
			}
			return list;
		}
		// Any other class gets a fresh default instance, and the word is ignored.
		if (type.IsClass && type != typeof(string)) {
			return Activator.CreateInstance(type);
		}
		// The invariant culture makes "0.5" parse the same way in every locale.
		return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
	}

	public static string screen () {
		// The first line shows the state stack from bottom to top, e.g. [MainMenuState >
		// PTutorialState].
		List<string> lines = new List<string> { "[" + string.Join(" > ", States.stack.Select(s => s.GetType().Name)) + "]" };
		foreach (GameObject go in GameObject.activeObjects()) {
			TutorialHint hint = go.GetComponent<TutorialHint>();
			if (hint != null) {
				// The first active arrow names where the hint points. With none active, the name
				// prints empty.
				UISprite arrow = new[] { hint.arrowB, hint.arrowT, hint.arrowBL, hint.arrowBR }.FirstOrDefault(a => a.gameObject.activeSelf);
				// "hiding" is added when the hint's Animator was last triggered with "Hide".
				lines.Add("hint \"" + hint.text.text + "\", " + arrow?.gameObject.name + ", text pivot " + hint.text.pivot + (go.GetComponent<Animator>().trigger == "Hide" ? ", hiding" : ""));
			}
			TutorialComics comics = go.GetComponent<TutorialComics>();
			if (comics != null) {
				string buttons = string.Join(" ", new[] { comics.nextButton, comics.skipButton, comics.okButton }.Where(b => b.activeSelf).Select(b => "[" + b.name + "]"));
				lines.Add("comics " + comics.image.sprite2D?.name + " x" + comics.image.transform.localScale.x + " \"" + comics.description.text + "\" " + buttons);
			}
			BugTutorialComics bug = go.GetComponent<BugTutorialComics>();
			// The bug panel counts as shown only once its info text has been set.
			if (bug != null && bug.info.text != null) {
				lines.Add("bug info " + bug.image.sprite2D?.name + " x" + bug.image.transform.localScale.x + " \"" + bug.info.text + "\" [OK]");
			}
			if (SCREENS.Contains(go.name)) {
				lines.Add("shown: " + go.name);
			}
			MapScroller map = go.GetComponent<MapScroller>();
			if (map != null && !map.firstMapBC.enabled) {
				lines.Add("first map can't be tapped");
			}
		}
		// These are the buttons drawn by the last frame's OnGUI.
		lines.AddRange(GUILayout.shown.Select(label => "button [" + label + "]"));
		lines.AddRange(Debug.lines);
		// Log lines are cleared once printed, so each one appears only once.
		Debug.lines.Clear();
		return string.Join(Environment.NewLine, lines);
	}
}
