// Stand-in for the Unity engine's frame loop, input and immediate-mode GUI, run on a text console:
// one input line a frame (but wait N), one output line for each thing a player would see or hear.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Return, Escape, Space, BackQuote }

	public enum ScaleMode { ScaleToFit }

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>(), releasing = new HashSet<string>();
		static float mouseX, mouseY;

		/// <summary>Keys of a key or click line go up in the next frame; the mouse button is the key "mouse".</summary>
		internal static void Next(string command, string argument)
		{
			down.Clear();
			up.Clear();
			mouseX = mouseY = 0;
			foreach (var k in releasing) if (held.Remove(k)) up.Add(k);
			releasing.Clear();
			if (command == "click") (command, argument) = ("key", "mouse");
			if (command == "key") releasing.Add(argument);
			if ((command == "key" || command == "hold") && held.Add(argument) && down.Add(argument)) up.Remove(argument);
			if (command == "release" && held.Remove(argument)) up.Add(argument);
			if (command == "look")
			{
				var d = argument.Split(' ');
				(mouseX, mouseY) = (float.Parse(d[0]), float.Parse(d[1]));
			}
		}

		static string Name(KeyCode key) => key == KeyCode.BackQuote ? "`" : key.ToString().ToLower();
		public static bool GetKey(string key) => held.Contains(key);
		public static bool GetKeyDown(string key) => down.Contains(key);
		public static bool GetKeyUp(string key) => up.Contains(key);
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
		/// <summary>
		/// The button index is ignored: every button reads the one key "mouse", where Unity tells
		/// 0, 1 and 2 apart.
		/// </summary>
		public static bool GetMouseButton(int button) => GetKey("mouse");
		public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse");
		public static bool GetMouseButtonUp(int button) => GetKeyUp("mouse");
		/// <summary>
		/// Only the two mouse axes are fed; any other axis reads 0, where Unity reads the axes set
		/// in its input manager.
		/// </summary>
		public static float GetAxis(string axis) => axis == "Mouse X" ? mouseX : axis == "Mouse Y" ? mouseY : 0;
	}

	public class Event
	{
		/// <summary>
		/// One shared event whose mousePosition changes only on a mouse line; Unity hands each GUI
		/// pass its own event.
		/// </summary>
		public static readonly Event current = new Event();
		public Vector2 mousePosition;
	}

	/// <summary>Draws nothing: it records the texts of a pass, and presses the button that the console names.</summary>
	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin;
		public static Color color = Color.white;
		internal static readonly List<string> drawn = new List<string>();
		internal static string pressed, typed;

		public static void Label(Rect position, string text) => drawn.Add(text);
		public static void Box(Rect position, string text) => drawn.Add(text);
		public static void DrawTexture(Rect position, Texture image) => drawn.Add($"[{image.name}]");
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);
		public static string TextArea(Rect position, string text)
		{
			drawn.Add(text);
			return text;
		}
		public static string TextField(Rect position, string text)
		{
			text = typed ?? text;
			typed = null;
			return TextArea(position, text);
		}
		/// <summary>
		/// True only in the frame whose console line names this text, and only for the first button
		/// drawn with it; Unity's returns true when the button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			drawn.Add(text);
			if (text != pressed) return false;
			pressed = null;
			return true;
		}
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			drawn.Add(text);
			func(id);
			return clientRect;
		}
		/// <summary>
		/// Groups neither clip nor offset what is drawn in them, unlike Unity's.
		/// </summary>
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static class GUILayout
	{
		public static void Label(string text) => GUI.drawn.Add(text);
	}

	/// <summary>The host: scene builders, the scene's objects and the frame loop.</summary>
	public static class Engine
	{
		/// <summary>The builder of each scene index, registered by the start.</summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroys = new List<GameObject>();
		internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static int? level;
		internal static bool quit;
		static GameObject hovered;
		static string shown;

		internal static void Say(string line) => Console.WriteLine(line);

		/// <summary>Takes a builder's object and its children out of the scene: a prefab.</summary>
		public static GameObject Prefab(GameObject original)
		{
			foreach (var t in original.transform.Hierarchy()) objects.Remove(t.gameObject);
			return original;
		}

		/// <summary>Calls a script's method by name, as Unity's messages do; an error is printed and the game goes on.</summary>
		internal static void Send(Component script, string method, object value = null)
		{
			var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try { m?.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Say($"error in {script.GetType().Name}.{method}: {e.InnerException.Message}"); }
		}

		/// <summary>Sends a message to every script of one object.</summary>
		static void Message(GameObject receiver, string method)
		{
			if (receiver != null) foreach (var c in receiver.components.ToList()) Send(c, method);
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.transform.parent = parent;
			(copy.transform.localPosition, copy.transform.localRotation, copy.transform.localScale) = (original.transform.localPosition, original.transform.localRotation, original.transform.localScale);
			foreach (var c in original.components.Skip(1))
			{
				var component = c.Copy();
				component.go = copy;
				component.started = false;
				copy.components.Add(component);
			}
			foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
			return copy;
		}

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Copy(original, null);
			(copy.transform.position, copy.transform.rotation) = (position, rotation);
			Awake(copy.transform.Hierarchy().Select(t => t.gameObject));
			return copy;
		}

		static void Awake(IEnumerable<GameObject> awaking)
		{
			foreach (var c in awaking.SelectMany(o => o.components).ToList()) Send(c, "Awake");
		}

		static void Load(int index)
		{
			foreach (var o in objects) o.destroyed = true;
			objects.Clear();
			invokes.Clear();
			hovered = null;
			Say($"level {index} loaded");
			Scenes[index]();
			Awake(objects);
		}

		/// <summary>Runs scene index, then one frame for each line of input (wait N runs N) until the input ends or the game quits.</summary>
		public static void Run(TextReader input, int index)
		{
			(quit, Time.timeScale, Time.time, shown) = (false, 1, 0, null);
			Load(index);
			string line;
			while (!quit && (line = input.ReadLine()) != null)
			{
				var words = line.Trim().Split(' ', 2);
				var argument = words.Length > 1 ? words[1] : "";
				if (words[0] == "wait")
					for (int n = int.Parse(argument); n > 0 && !quit; n--) Frame("", "");
				else Frame(words[0], argument);
			}
		}

		static void Frame(string command, string argument)
		{
			Input.Next(command, argument);
			(GUI.pressed, GUI.typed) = (command == "button" ? argument : null, command == "type" ? argument : GUI.typed);
			if (command == "mouse")
			{
				var p = argument.Split(' ');
				Event.current.mousePosition = new Vector2(float.Parse(p[0]), float.Parse(p[1]));
			}
			if (command == "hover")
			{
				Message(hovered, "OnMouseExit");
				hovered = GameObject.Find(argument);
				Message(hovered, "OnMouseEnter");
			}
			if (Input.GetMouseButtonDown(0)) Message(hovered, "OnMouseDown");

			Time.time += Time.deltaTime;
			var scripts = objects.SelectMany(o => o.components).ToList();
			foreach (var c in scripts.Where(c => !c.started)) { c.started = true; Send(c, "Start"); }
			// FixedUpdate runs once per frame with a fixed step; Unity runs it as many times as
			// the real frame time needs, possibly none.
			if (Time.timeScale > 0) foreach (var c in scripts) Send(c, "FixedUpdate");
			foreach (var c in scripts) Send(c, "Update");
			foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (due.script != null) Send(due.script, due.method);
			}
			GUI.drawn.Clear();
			foreach (var c in scripts) Send(c, "OnGUI");
			var gui = string.Join(" | ", GUI.drawn).Replace("\n", "\\n");
			if (gui != shown) Say("gui: " + (shown = gui));

			foreach (var o in destroys.Distinct().ToList())
			{
				o.transform.parent = null;
				foreach (var t in o.transform.Hierarchy()) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
			}
			destroys.Clear();
			if (level is int index)
			{
				level = null;
				Load(index);
			}
		}
	}
}
