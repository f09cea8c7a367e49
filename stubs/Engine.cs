// Stand-in for the Unity player itself: the frame loop that runs the scripts, driven by typed
// commands on standard input (shared/design.md), and Unity's static services: Time, Screen,
// Application, Input, PlayerPrefs, Resources, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter Out = Console.Out;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Invocation> coroutines = new List<Invocation>();
		static Action[] levels;
		static int level, frames;
		internal static int pendingLevel = -1;
		internal static bool quit;
		static List<string> lastPass = new List<string>();

		internal class Invocation
		{
			public MonoBehaviour script;
			public string method;
			public float due, repeat;
			public IEnumerator routine;
		}

		// Starts the player: "--editor" for the editor platform, "--prefs FILE" for the
		// PlayerPrefs file. Level N is made by levels[N]; level 0 is loaded first.
		public static void Run(string[] args, TextReader input, params Action[] levelBuilders)
		{
			Application.platform = args.Contains("--editor") ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android;
			int prefs = Array.IndexOf(args, "--prefs");
			PlayerPrefs.Load(prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : "PlayerPrefs.txt");
			levels = levelBuilders;
			Load(0);
			string line;
			while (!quit && (line = input.ReadLine()) != null)
				Command(line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			PlayerPrefs.Save();
		}

		static void Command(string[] words)
		{
			if (words.Length == 0)
				return;
			Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
			switch (words[0])
			{
				case "wait":
					for (int n = words.Length > 1 ? (int)number(1) : 1; n > 0 && !quit; n--)
						Frame();
					break;
				case "touch": Input.Press((int)number(1), number(2), number(3)); break;
				case "release": Input.Release((int)number(1)); break;
				case "key": Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
				case "scroll": Input.scroll = number(1); break;
				case "send":
					string name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
					GameObject target = GameObject.Find(name);
					if (target == null)
						Debug.Log("send: no active object " + name);
					else
						target.SendMessage(words.Last());
					break;
				case "show": Show(); break;
				case "quit": Application.Quit(); break;
				default: Debug.Log("unknown command: " + words[0]); break;
			}
		}

		static void Show()
		{
			Out.WriteLine("level " + level + " time " + Mathf.Text(Time.time) + " volume " + Mathf.Text(AudioListener.volume));
			foreach (GameObject o in objects.Where(o => o.activeInHierarchy))
			{
				string line = "object " + o.name + (o.tag == "Untagged" ? "" : " tag " + o.tag) + " at " + o.transform.position;
				Animation a = o.animation;
				if (a != null && a.Playing.Any())
					line += " clips " + string.Join(", ", a.Playing);
				AudioSource s = o.audio;
				if (s != null && s.playing && s.clip != null)
					line += " audio " + s.clip.name + (s.Heard ? "" : " (muted)");
				Renderer r = o.GetComponent<Renderer>();
				if (r != null && !r.enabled)
					line += " hidden";
				Out.WriteLine(line);
			}
			foreach (Camera c in Cameras())
			{
				RaycastHit hit;
				string under = Physics.Raycast(c.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)), out hit) ? hit.collider.name : "nothing";
				Out.WriteLine("camera " + c.name + (c.tag == "Untagged" ? "" : " tag " + c.tag) + " at " + c.transform.position + " angles " + c.transform.eulerAngles + " fov " + Mathf.Text(c.fieldOfView) + " under " + under);
			}
			foreach (string draw in lastPass)
				Out.WriteLine(draw);
		}

		internal static IEnumerable<Camera> Cameras()
		{
			return objects.Where(o => o.activeInHierarchy).Select(o => o.camera).Where(c => c != null && c.enabled);
		}

		internal static void Sound(AudioClip clip)
		{
			if (clip != null && AudioListener.volume > 0)
				Out.WriteLine("sound " + clip.name);
		}

		static void Load(int index)
		{
			foreach (GameObject o in objects.ToList())
				Kill(o);
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			level = index;
			Out.WriteLine("level " + index);
			levels[index]();
		}

		static void Kill(Object obj)
		{
			obj.destroyed = true;
			GameObject o = obj as GameObject;
			if (ReferenceEquals(o, null))
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
				return;
			}
			o.components.ForEach(c => c.destroyed = true);
			foreach (Transform child in o.transform.children.ToList())
				Kill(child.gameObject);
			o.transform.SetParent(null);
			objects.Remove(o);
		}

		// One frame: new scripts' Start, physics, Update, due invokes and coroutines, LateUpdate,
		// OnGUI, animations, due destroys, a pending level load. Time.frameCount steps before
		// the GUI pass, which draws the next frame: a shot fired there lights the flash in
		// that frame's LateUpdate.
		static void Frame()
		{
			// Time.time here is the frame count over 60, so it advances exactly 1/60 per frame. In
			// Unity, it follows the real clock.
			Time.time = (float)(frames++ / 60.0);
			Input.Begin();
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts(false).Where(s => !s.started).ToList()).Count > 0)
				foreach (MonoBehaviour script in fresh)
				{
					script.started = true;
					Call(script, "Start");
				}
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour script in Scripts())
				Call(script, "Update");
			RunInvokes();
			foreach (MonoBehaviour script in Scripts())
				Call(script, "LateUpdate");
			Time.frameCount++;
			GUI.pass = new List<string>();
			foreach (MonoBehaviour script in Scripts())
				Call(script, "OnGUI");
			lastPass = GUI.pass;
			foreach (Animation a in objects.Where(o => o.activeInHierarchy).Select(o => o.animation).Where(a => a != null && a.enabled))
				a.Advance(Time.deltaTime);
			foreach (var due in destroys.Where(d => d.Key <= Time.time).ToList())
			{
				destroys.Remove(due);
				if (due.Value)
					Kill(due.Value);
			}
			Input.End();
			if (pendingLevel >= 0)
			{
				int index = pendingLevel;
				pendingLevel = -1;
				Load(index);
			}
		}

		static void RunInvokes()
		{
			Invocation next;
			while ((next = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault()) != null)
			{
				if (next.repeat >= 0)
					next.due += Math.Max(next.repeat, Time.deltaTime);
				else
					invokes.Remove(next);
				if (next.script)
					Call(next.script, Method(next.script.GetType(), next.method), null);
			}
			foreach (Invocation c in coroutines.Where(c => c.due <= Time.time).ToList())
			{
				coroutines.Remove(c);
				if (c.script)
					Resume(c.script, c.routine);
			}
			invokes.RemoveAll(i => !i.script);
		}

		internal static void Resume(MonoBehaviour script, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
				{
					WaitForSeconds wait = routine.Current as WaitForSeconds;
					coroutines.Add(new Invocation { script = script, routine = routine, due = Time.time + (wait == null ? Time.deltaTime : wait.seconds) });
				}
			}
			catch (Exception e)
			{
				Debug.Log(e);
			}
		}

		static IEnumerable<MonoBehaviour> Scripts(bool started = true)
		{
			foreach (MonoBehaviour script in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()))
				if (!script.destroyed && script.enabled && script.gameObject.activeInHierarchy && (script.started || !started))
					yield return script;
		}

		static void Call(MonoBehaviour script, string name)
		{
			MethodInfo method = Method(script.GetType(), name);
			if (method != null)
				Call(script, method, null);
		}

		// A script's exception goes to standard error, and the frame goes on, as in the player's log.
		internal static void Call(MonoBehaviour script, MethodInfo method, object[] args)
		{
			try
			{
				object result = method.Invoke(script, args);
				if (result is IEnumerator)
					Resume(script, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			return type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
		}

		internal static IEnumerable<FieldInfo> PublicFields(Type type)
		{
			return type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsNotSerialized && f.DeclaringType != typeof(Behaviour));
		}

		internal static Component Create(Type type) { return (Component)Activator.CreateInstance(type); }
	}

	public static class Time
	{
		public static float time;
		public static int frameCount;
		/// <summary>
		/// In this stub, every frame lasts exactly 1/60 of a second, unlike Unity, where deltaTime
		/// is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen here is always 1280 by 720, unlike Unity, which reports the size of the
		/// actual display or window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void Quit()
		{
			Engine.Out.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape }

	// Positions count y from the bottom, as Unity's do; the typed commands count it from the top.
	public static class Input
	{
		static SortedDictionary<int, Vector2> fingers = new SortedDictionary<int, Vector2>();
		static Dictionary<int, Vector2> last = new Dictionary<int, Vector2>();
		static Vector2? released;
		internal static List<KeyCode> keys = new List<KeyCode>();
		static List<KeyCode> down = new List<KeyCode>();
		internal static float scroll;
		static float scrolled;
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static Vector3 mousePosition { get; private set; }

		internal static void Press(int id, float x, float y) { fingers[id] = new Vector2(x, Screen.height - y); }
		internal static void Release(int id)
		{
			Vector2 position;
			if (fingers.TryGetValue(id, out position) && id == 0)
				released = position;
			fingers.Remove(id);
		}

		// Finger 0 is also mouse button 0; its release is a click for the GUI pass.
		internal static void Begin()
		{
			touches = fingers.Select(f => new Touch
			{
				fingerId = f.Key,
				position = f.Value,
				deltaPosition = last.ContainsKey(f.Key) ? f.Value - last[f.Key] : new Vector2(0, 0),
				phase = !last.ContainsKey(f.Key) ? TouchPhase.Began : f.Value.x != last[f.Key].x || f.Value.y != last[f.Key].y ? TouchPhase.Moved : TouchPhase.Stationary
			}).ToArray();
			last = new Dictionary<int, Vector2>(fingers);
			if (fingers.ContainsKey(0))
				mousePosition = fingers[0];
			if (released != null)
				GUI.click = new Vector2(released.Value.x, Screen.height - released.Value.y);
			released = null;
			down = keys;
			keys = new List<KeyCode>();
			scrolled = scroll;
			scroll = 0;
		}
		internal static void End() { GUI.click = null; }

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 exists in this stub, pressed while finger 0 is down; every other button
		/// reads false, unlike Unity, which reports each real mouse button.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && last.ContainsKey(0); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Every axis except the scroll wheel reads 0 in this stub. Unity instead reads its
		/// configured axes, such as Horizontal, and throws for a name that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scrolled : 0; }
	}

	// A phone lying flat: gravity along -z.
	public static class iPhoneInput
	{
		public static Vector3 acceleration { get { return new Vector3(0, 0, -1); } }
	}

	// Kept as key=value lines in a plain text file.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Load(string file)
		{
			path = file;
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}
		public static void Save() { File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value)); }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
	}

	// Reads Assets/Resources/NAME.png beside the program; its size comes from the PNG header.
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".png");
			// This stub only returns a PNG file asked for as a Texture type and gives null for any
			// other type, unlike Unity, which loads any kind of asset stored at that path.
			if (!File.Exists(file) || !typeof(Texture).IsAssignableFrom(systemTypeInstance))
				return null;
			byte[] png = File.ReadAllBytes(file);
			Func<int, int> number = at => png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
			return new Texture2D(number(16), number(20)) { name = path };
		}
	}

	public static class Debug
	{
		/// <summary>
		/// In this stub, messages go to standard error, unlike Unity, which writes them to the
		/// editor console and the player log.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// Both draw calls do nothing in this stub, unlike Unity, which draws the line in the Scene
		/// view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
