// Stand-in for Unity's animation, sound, camera, renderer, textures and immediate-mode GUI.
// Nothing is drawn or heard: a sound that would be heard prints "sound NAME", and each GUI pass
// is kept as text for the "show" command.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float length, time, speed = 1;
		public int layer;
		public WrapMode wrapMode;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		// A missing state gives null, as in Unity.
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, length = clip.length }); }

		// Plays the state and stops the others of its layer; a state already playing goes on
		// from where it is.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in states.Where(s => s != state && s.layer == state.layer))
				other.playing = false;
			if (!state.playing)
				state.time = 0;
			state.playing = true;
			return true;
		}
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { states.ForEach(s => s.playing = false); }
		public void Stop(string name) { if (this[name] != null) this[name].playing = false; }
		public bool IsPlaying(string name) { return this[name] != null && this[name].playing; }
		public bool isPlaying { get { return states.Any(s => s.playing); } }
		internal IEnumerable<string> Playing { get { return states.Where(s => s.playing).Select(s => s.name); } }

		// A clip that does not loop stops at its end.
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Where(s => s.playing))
			{
				s.time += dt * s.speed;
				if (s.wrapMode != WrapMode.Loop && s.time >= s.length)
				{
					s.playing = false;
					s.time = 0;
				}
			}
		}

		internal override Component CopyComponent()
		{
			var copy = (Animation)base.CopyComponent();
			copy.states = states.Select(s => new AnimationState { name = s.name, length = s.length, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode }).ToList();
			return copy;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		internal bool playing;

		// Plays clip on and on, as a looping source in a scene does.
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		internal bool Heard { get { return enabled && !mute && gameObject.activeInHierarchy && AudioListener.volume > 0; } }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (Heard)
				Engine.Sound(clip);
		}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Sound(clip); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get { return Engine.Cameras().FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			float h = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / (float)System.Math.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			var local = new Vector3((position.x * 2 - 1) * h * Screen.width / Screen.height, (position.y * 2 - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	// Each call is kept for "show"; a release of finger 0 is taken by the first button of the
	// pass that holds it, so overlapping buttons never both fire.
	public static class GUI
	{
		public static GUISkin skin;
		internal static List<string> pass = new List<string>();
		internal static Vector2? click;

		static string Name(Texture t) { return t == null ? "(none)" : t.name; }
		public static void DrawTexture(Rect position, Texture image) { pass.Add("texture " + Name(image) + " " + position); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void Label(Rect position, string text, GUIStyle style) { pass.Add("label \"" + text + "\" " + position); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, Name(image)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, "\"" + text + "\""); }

		static bool Button(Rect position, string content)
		{
			pass.Add("button " + content + " " + position);
			if (click == null || !position.Contains(click.Value))
				return false;
			click = null;
			return true;
		}
	}
}
