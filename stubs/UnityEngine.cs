// Stand-in for the Unity engine (namespace UnityEngine), which no registry serves: only the members
// that src/ and example/ call, with the old API as the scripts write it. No rendering, no real
// physics, no sound output; what a player would see or hear is printed (Engine.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		/// <summary>
		/// Read-only, and any index other than 0 or 1 gives z, where Unity's indexer also sets and
		/// throws outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 MoveTowards(Vector3 from, Vector3 to, float step) => Distance(from, to) <= step ? to : from + (to - from).normalized * step;
		/// <summary>
		/// Rounds to tenths and drops trailing zeros, so (-0.04, 1, 0) prints as (0, 1, 0), adding
		/// 0f turning -0 into 0; Unity pads to fixed decimals.
		/// </summary>
		static string Tenths(float f) => (MathF.Round(f, 1) + 0f).ToString();
		public override string ToString() => $"({Tenths(x)}, {Tenths(y)}, {Tenths(z)})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			var s = axis.normalized * MathF.Sin(degrees * MathF.PI / 360);
			return new Quaternion(s.x, s.y, s.z, MathF.Cos(degrees * MathF.PI / 360));
		}
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			var axis = Vector3.Cross(from, to);
			float cos = Math.Clamp(Vector3.Dot(from.normalized, to.normalized), -1, 1);
			if (axis.magnitude < 1e-6f) axis = Vector3.Cross(from, MathF.Abs(from.x) > 0.9f ? Vector3.up : Vector3.right);
			return AngleAxis(MathF.Acos(cos) * 180 / MathF.PI, axis);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);
		/// <summary>
		/// Prints plain floats, e.g. RGBA(1, 1, 1, 1), where Unity formats three decimals.
		/// </summary>
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Transform transform;
	}

	public static class Mathf
	{
		public static float Round(float f) => MathF.Round(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float timeScale = 1, time;
		/// <summary>
		/// A fixed 0.02 s a frame times timeScale, where Unity measures real time between frames;
		/// at timeScale 0 it is 0 and Time.time stops.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	/// <summary>Unity's null: a destroyed object equals null.</summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }
		internal virtual bool Gone => destroyed;
		static bool IsNull(Object o) => (object)o == null || o.Gone;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate((GameObject)original, position, rotation);
		/// <summary>
		/// Takes only GameObjects: a component fails the cast, where Unity destroys just that
		/// component.
		/// </summary>
		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.destroys.Add((GameObject)obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform;
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { go = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public void BroadcastMessage(string method, object value = null)
		{
			foreach (var c in transform.Hierarchy().SelectMany(t => t.gameObject.components).ToList()) Engine.Send(c, method, value);
		}
		/// <summary>
		/// Exact name over live objects; Unity's Find also takes a path with slashes and skips
		/// inactive objects.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool started;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag => go.tag;
		public override string name { get => go.name; set => go.name = value; }
		internal override bool Gone => go.Gone;
		/// <summary>
		/// A shallow copy: a field pointing at another object of the prefab still points at the
		/// original after Instantiate, where Unity redirects it to the matching clone.
		/// </summary>
		internal Component Copy() => (Component)MemberwiseClone();
		public AudioSource audio => go.audio;
		public Animation animation => go.animation;
		public Renderer renderer => go.GetComponent<Renderer>();
		public Rigidbody rigidbody => go.GetComponent<Rigidbody>();
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public Component GetComponent(string type) => go.GetComponent(type);
		public void BroadcastMessage(string method, object value = null) => go.BroadcastMessage(method, value);
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string method, float delay) => Engine.invokes.Add((this, method, Time.time + delay));
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position;
				var r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position
		{
			// localScale is never applied, unlike Unity, where a parent's scale stretches its
			// children's offsets.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 forward => rotation * Vector3.forward;
		public Transform root => parent == null ? this : parent.root;
		public Transform GetChild(int index) => children[index];
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		internal IEnumerable<Transform> Hierarchy() => children.SelectMany(c => c.Hierarchy()).Prepend(this);
	}

	public class AudioClip : Object { }

	public class AnimationClip : Object { }

	public class Texture : Object
	{
		public int width, height;
	}

	public class GUISkin : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() => Engine.Say($"sound {clip?.name} at {name}");
		public void Stop() { }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		/// <summary>
		/// The clip is ignored and Play prints any name, even one never added, where Unity plays
		/// the clip and refuses an unknown name.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState();
		public AnimationState this[string name] => states.GetValueOrDefault(name);
		public void Play(string animation)
		{
			if (animation != playing) Engine.Say($"animation {animation} at {name}");
			playing = animation;
		}
		public void CrossFade(string animation) => Play(animation);
		public void Stop() => playing = null;
	}

	public class Material
	{
		internal Renderer renderer;
		public Color color { set => Engine.Say($"colour {value} at {renderer.name}"); }
	}

	public class Renderer : Component
	{
		Material shared;
		public Material material => shared ??= new Material { renderer = this };
	}

	public class Rigidbody : Component
	{
		public void AddForce(Vector3 force) => Engine.Say($"force {force} at {name}");
	}

	/// <summary>An axis-aligned box of size around its transform's position.</summary>
	public class BoxCollider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public class Camera : Component
	{
		public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>Field of view 60: the screen's half height is tan(30°) at distance 1.</summary>
		public Ray ScreenPointToRay(Vector2 point)
		{
			float k = MathF.Tan(MathF.PI / 6) / (Screen.height / 2f);
			var direction = new Vector3((point.x - Screen.width / 2f) * k, (point.y - Screen.height / 2f) * k, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray.origin, ray.direction, out hit, distance);

		/// <summary>The nearest box of a live object that the ray enters within distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			// Boxes keep to the world axes, ignoring rotation and scale, and a ray starting inside
			// a box hits it at distance 0; Unity turns and scales a BoxCollider with its transform
			// and does not report one containing the origin.
			hit = default;
			var d = direction.normalized;
			foreach (var box in Engine.objects.Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null))
			{
				float near = 0, far = distance;
				var normal = new Vector3();
				var c = box.transform.position;
				for (int a = 0; a < 3 && near <= far; a++)
				{
					float t1 = (c[a] - box.size[a] / 2 - origin[a]) / d[a], t2 = (c[a] + box.size[a] / 2 - origin[a]) / d[a], side = -1;
					if (float.IsNaN(t1) || float.IsNaN(t2)) continue;
					if (t1 > t2) { (t1, t2) = (t2, t1); side = 1; }
					if (t1 > near) { near = t1; normal = new Vector3(a == 0 ? side : 0, a == 1 ? side : 0, a == 2 ? side : 0); }
					far = Math.Min(far, t2);
				}
				if (near <= far) { distance = near; hit = new RaycastHit { point = origin + d * near, normal = normal, transform = box.transform }; }
			}
			return hit.transform != null;
		}
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		static bool full, locked;
		public static bool fullScreen { get => full; set => SetResolution(width, height, value); }
		public static bool lockCursor
		{
			get => locked;
			set { if (value != locked) Engine.Say(value ? "cursor locked" : "cursor free"); locked = value; }
		}
		public static void SetResolution(int w, int h, bool fullscreen)
		{
			(width, height, full) = (w, h, fullscreen);
			Engine.Say($"screen {w}×{h} fullscreen {fullscreen}");
		}
	}

	public static class Application
	{
		public static string dataPath;
		public static void LoadLevel(int index) => Engine.level = index;
		public static void OpenURL(string url) => Engine.Say("url " + url);
		public static void Quit()
		{
			Engine.Say("quit");
			Engine.quit = true;
		}
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel { set => Engine.Say($"quality {value}"); }
	}

	public static class AudioListener
	{
		public static float volume { set => Engine.Say($"volume {value}"); }
	}

	/// <summary>Reads a file:/// address at once; a missing or unreadable image gives 8×8, as Unity does.</summary>
	public class WWW
	{
		public bool isDone = true;
		public Texture texture;
		public WWW(string url)
		{
			var path = Path.GetFullPath(url.Substring("file:///".Length));
			texture = new Texture { name = Path.GetFileName(path), width = 8, height = 8 };
			try
			{
				using var file = File.OpenRead(path);
				var info = StbImageSharp.ImageInfo.FromStream(file);
				if (info != null) (texture.width, texture.height) = (info.Value.Width, info.Value.Height);
			}
			catch (IOException) { }
		}
	}
}
