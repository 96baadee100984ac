// Stand-in for what Unity draws, animates and plays. Nothing is rendered and nothing sounds:
// cameras project points, GUI calls in the Repaint pass are recorded (texture name and rect, label
// text) for the host to show, animations keep named clips with their times, and audio keeps only
// its play state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
		/// <summary>
		/// The property name is ignored by all three setters, so each one always sets the main
		/// texture, scale or offset, while Unity sets whichever property is named.
		/// </summary>
		public void SetTexture(string propertyName, Texture texture) { mainTexture = texture; }
		public void SetTextureScale(string propertyName, Vector2 scale) { mainTextureScale = scale; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
	}

	public class Renderer : Component, ICloneState
	{
		public bool enabled = true;
		Material mMaterial;
		/// <summary>This renderer's own material, made on first use.</summary>
		public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
		void ICloneState.AfterClone(Dictionary<Object, Object> map)
		{
			if (mMaterial == null) return;
			Material m = mMaterial;
			mMaterial = new Material { color = m.color, mainTexture = m.mainTexture, mainTextureScale = m.mainTextureScale, mainTextureOffset = m.mainTextureOffset };
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float depth;
		public int cullingMask = -1;

		/// <summary>The first enabled camera on a live object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Live<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half extents of the view at distance 1 (perspective) or in world units (orthographic).
		Vector2 HalfView()
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView();
			float depthScale = orthographic || d.z == 0 ? 1 : d.z;
			return new Vector3(0.5f + d.x / (half.x * depthScale) * 0.5f, 0.5f + d.y / (half.y * depthScale) * 0.5f, d.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfView();
			float s = orthographic ? 1 : position.z;
			Vector3 d = new Vector3((position.x - 0.5f) * 2 * half.x * s, (position.y - 0.5f) * 2 * half.y * s, position.z);
			return transform.position + transform.rotation * d;
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = new Vector3(position.x / Screen.width, position.y / Screen.height, nearClipPlane);
			if (orthographic) return new Ray(ViewportToWorldPoint(v), transform.forward);
			Vector3 near = ViewportToWorldPoint(v);
			return new Ray(near, near - transform.position);
		}
	}

	public class GUIElement : Behaviour { }

	/// <summary>Unity draws these itself; its screen rect is the transform's position and scale in
	/// screen fractions plus the pixel inset (origin bottom-left).</summary>
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y,
				s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains((Vector2)screenPosition); }
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		Material mMaterial;
		public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
	}

	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6,
		Repaint = 7, Layout = 8, Ignore = 11, Used = 12,
		[Obsolete] mouseDrag = 3
	}

	public class Event
	{
		public EventType type;
		public Event(EventType type) { this.type = type; }
		public static Event current = new Event(EventType.Layout);
	}

	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>What the last Repaint pass drew, for the host.</summary>
	public struct Drawn
	{
		public string name;
		public Rect rect;
		public string text;
	}

	public static class GUI
	{
		static readonly GUISkin sDefaultSkin = new GUISkin();
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static GUISkin skin = sDefaultSkin;
		public static bool enabled = true;
		public static int depth;
		internal static readonly List<Drawn> sDrawn = new List<Drawn>();

		/// <summary>Stand-in only: textures and labels of the last Repaint pass, in drawing order.</summary>
		public static List<Drawn> LastRepaint { get { return sDrawn; } }

		internal static void Reset() { sDrawn.Clear(); skin = sDefaultSkin; }
		internal static void BeginRepaint() { sDrawn.Clear(); }
		/// <summary>Unity resets the GUI state before each script's OnGUI.</summary>
		internal static void BeginCall() { matrix = Matrix4x4.identity; color = Color.white; GUILayout.sAreas.Clear(); }

		static Rect ToScreen(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax, 0));
			return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
		}
		internal static void Record(Rect r, Texture t, string text)
		{
			if (Event.current.type != EventType.Repaint || (t == null && text == null)) return;
			sDrawn.Add(new Drawn { name = t != null ? t.name : null, rect = ToScreen(r), text = text });
		}
		public static void DrawTexture(Rect position, Texture image) { Record(position, image, null); }
		/// <summary>
		/// The scale mode is ignored and the whole rect is recorded, while Unity fits ScaleToFit
		/// and ScaleAndCrop images inside that rect or crops them to it.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Record(position, image, null); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Record(position, image, null); }
		public static void Label(Rect position, string text) { Record(position, null, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record(position, null, text); }
	}

	public static class GUILayout
	{
		internal static readonly Stack<Rect> sAreas = new Stack<Rect>();
		public static void BeginArea(Rect screenRect) { sAreas.Push(screenRect); }
		public static void EndArea() { if (sAreas.Count > 0) sAreas.Pop(); }
		public static void Label(string text) { GUI.Record(sAreas.Count > 0 ? sAreas.Peek() : new Rect(), null, text); }
		public static void Label(string text, GUIStyle style) { Label(text); }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
		{
			GUI.Record(screenRect, texture, null);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	/// <summary>Stand-in: a clip is a name and a length, which the scene sets.</summary>
	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public static implicit operator bool(AnimationState s) { return s != null; }
		public string name;
		public float length;
		public float speed = 1;
		public float time;
		public int layer;
		public WrapMode wrapMode;
		public bool enabled;
		public AnimationClip clip;
	}

	public class Animation : Behaviour, ICloneState
	{
		List<AnimationState> mStates = new List<AnimationState>();
		WrapMode mWrapMode;
		public AnimationClip clip;

		public void AddClip(AnimationClip clip, string newName)
		{
			mStates.RemoveAll(s => s.name == newName);
			mStates.Add(new AnimationState { name = newName, clip = clip, length = clip.length, wrapMode = clip.wrapMode });
			if (this.clip == null) this.clip = clip;
		}
		public AnimationState this[string name] { get { return mStates.Find(s => s.name == name); } }

		/// <summary>Sets the wrap mode of every clip.</summary>
		public WrapMode wrapMode
		{
			get { return mWrapMode; }
			set { mWrapMode = value; foreach (AnimationState s in mStates) s.wrapMode = value; }
		}
		public bool isPlaying { get { return mStates.Exists(s => s.enabled); } }

		public bool Play() { return clip != null && Play(clip.name == "" ? mStates[0].name : clip.name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Engine.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in mStates)
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) { s.enabled = false; s.time = 0; }
			if (!state.enabled) state.time = 0;
			state.enabled = true;
			return true;
		}
		/// <summary>
		/// The fade length is ignored: a cross-fade is an instant Play with no blending, while
		/// Unity fades the clips in and out over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Stop() { foreach (AnimationState s in mStates) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }

		internal void Advance(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in mStates)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode == WrapMode.Default ? mWrapMode : s.wrapMode;
				bool once = w == WrapMode.Default || w == WrapMode.Once;
				if (once && (s.time >= s.length || s.time < 0)) { s.enabled = false; s.time = 0; }
				else if (w == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, s.length);
				else if (s.length > 0 && s.time >= s.length) s.time %= s.length;
			}
		}
		void ICloneState.AfterClone(Dictionary<Object, Object> map)
		{
			List<AnimationState> states = mStates;
			mStates = new List<AnimationState>();
			foreach (AnimationState s in states)
				mStates.Add(new AnimationState { name = s.name, clip = s.clip, length = s.length, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode, time = s.time, enabled = s.enabled });
		}
	}

	/// <summary>Stand-in: a clip is a name and a length.</summary>
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public float time;
		bool mPlaying;
		public bool isPlaying { get { return mPlaying; } }
		public void Play() { mPlaying = clip != null; }
		public void Stop() { mPlaying = false; time = 0; }
		internal void Advance(float dt)
		{
			if (!mPlaying) return;
			time += dt;
			if (time >= clip.length) { if (loop && clip.length > 0) time %= clip.length; else Stop(); }
		}
		/// <summary>
		/// The body is empty here, so nothing plays and no play state is kept, while Unity creates
		/// a temporary object with an AudioSource that plays the clip at the given position and is
		/// then destroyed.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}
