// The host's commands: `wait S` runs S seconds of game time; `tap X Y` puts a finger on the screen at that
// point for one frame (it lifts the frame after); `swipe X1 Y1 X2 Y2` slides a finger from one point to the
// other (Lean's swipe); `click Type.Method [args]` calls that handler on the active instance of Type (`Type#N`:
// the Nth, in creation order), as a button's onClick would; `screen` prints the active scene's name, the text
// of every active Text with its object path, and any open dialog.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	public static class Commands {
		public static void Execute(string line, TextWriter output) {
			List<string> words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
			if (words.Count == 0) return;
			switch (words[0]) {
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "tap":
				UnityEngine.Input.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				Engine.Frame();
				Engine.Frame();
				break;
			case "swipe":
				// A finger put down at (X1, Y1), slid to (X2, Y2) over 0.1 s and lifted (Lean's swipe).
				Lean.LeanTouch.SimulateFinger(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)),
					new Vector2(float.Parse(words[3], CultureInfo.InvariantCulture), float.Parse(words[4], CultureInfo.InvariantCulture)), 0.1f);
				Engine.Run(0.2f);
				break;
			case "click":
				output.WriteLine(Click(words[1], words.Skip(2).ToList()));
				break;
			case "screen":
				Screen(output);
				break;
			default:
				output.WriteLine("unknown command: " + words[0]);
				break;
			}
		}

		static string Click(string target, List<string> args) {
			int dot = target.LastIndexOf('.');
			if (dot < 0) return "click needs Type.Method";
			string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
			int hash = typeName.IndexOf('#'), nth = hash < 0 ? 1 : int.Parse(typeName.Substring(hash + 1));
			if (hash >= 0) typeName = typeName.Substring(0, hash);
			Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
			if (type == null) return "no type " + typeName;
			object instance = UnityEngine.Object.FindObjectsOfType(type).Skip(nth - 1).FirstOrDefault();
			if (instance == null) return "no active " + typeName;
			MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Count);
			if (method == null) return "no method " + target + " with " + args.Count + " argument(s)";
			object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
			object result = method.Invoke(instance, values);
			if (result is IEnumerator routine && instance is MonoBehaviour behaviour) behaviour.StartCoroutine(routine);
			return "clicked " + target;
		}

		static object Convert(string text, Type type) {
			if (type == typeof(string)) return text;
			if (type.IsEnum) return Enum.Parse(type, text);
			return System.Convert.ChangeType(text, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
		}

		static void Screen(TextWriter output) {
			output.WriteLine("scene: " + Engine.ActiveScene);
			foreach (GameObject g in Engine.ActiveGameObjects()) {
				foreach (Component c in g.GetComponents<Component>()) {
					if (c.GetType().Name == "NLModalWindow" && ((Behaviour)c).enabled) output.WriteLine("dialog: " + Engine.PathOf(g));
					if (c is Text text && text.enabled && !string.IsNullOrEmpty(text.text)) output.WriteLine(Engine.PathOf(g) + ": " + text.text);
				}
			}
		}
	}
}
