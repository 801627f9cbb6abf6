// A plain stand-in for Unity's engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems), not Unity
// itself: only the members that the game's scripts and the start (example/) call. Engine plays the player
// loop in fixed frames of 0.02 s, with a circle-overlap physics step and nothing drawn; sounds, animator
// triggers, the URL and the quit are written as lines to Engine.Out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661 // == is overloaded as Unity does; Equals stays by reference

namespace UnityEngine
{
	/// <summary>The player loop: what Unity does each frame for the objects of the scene.</summary>
	public static class Engine
	{
		public static TextWriter Out = Console.Out;
		public static bool quit;
		internal static bool awake;
		internal static int frame;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		static readonly HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
		/// <summary>
		/// Method lookups are cached per type and name, including misses, so each message costs
		/// reflection only once per type.
		/// </summary>
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Empties the world, for a new scene.</summary>
		public static void Reset()
		{
			scene.Clear(); coroutines.Clear(); doomed.Clear(); touching.Clear(); Resources.prefabs.Clear(); Input.Reset();
			awake = quit = false;
			frame = 0;
			Time.time = 0;
		}

		/// <summary>Takes a template out of the scene and registers it in Resources under its name.</summary>
		public static GameObject Prefab(GameObject template)
		{
			scene.Remove(template);
			Resources.prefabs[template.name] = template;
			return template;
		}

		public static void Say(string line) => Out.WriteLine(line);

		/// <summary>One frame, which is one fixed step too.</summary>
		public static void Step()
		{
			if (!awake) {
				awake = true;
				foreach (var b in Components<MonoBehaviour>()) Send(b, "Awake");
			}
			foreach (var b in Components<MonoBehaviour>()) {
				if (!b.started && b.enabled) { b.started = true; Send(b, "Start"); }
			}
			Each("FixedUpdate");
			foreach (var body in Components<Rigidbody2D>()) body.Move();
			Collide();
			Each("Update");
			foreach (var c in coroutines.ToArray()) c.Resume();
			Each("OnGUI");
			foreach (var d in doomed.ToArray()) {
				if (d.due > Time.time) continue;
				doomed.Remove(d);
				d.obj.destroyed = true;
				// Only the GameObject and its components are marked as destroyed. Its child
				// objects stay in the scene, unlike Unity, which destroys the whole hierarchy.
				if (d.obj is GameObject g) {
					scene.Remove(g);
					foreach (var c in g.components) c.destroyed = true;
				}
			}
			coroutines.RemoveAll(c => c.done);
			Input.down.Clear();
			frame++;
			Time.time = frame * Time.fixedDeltaTime;
		}

		internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.time + t));

		static List<T> Components<T>() => scene.SelectMany(g => g.components.OfType<T>()).ToList();

		static void Each(string message)
		{
			foreach (var b in Components<MonoBehaviour>()) {
				if (b.enabled && b.started) Send(b, message);
			}
		}

		/// <summary>Calls the method of that name on the behaviour, private or public, as a coroutine where it returns one.</summary>
		internal static void Send(MonoBehaviour b, string name, object arg = null)
		{
			if (!messages.TryGetValue((b.GetType(), name), out var m))
				messages[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			var result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
			if (result is IEnumerator routine) b.StartCoroutine(routine);
		}

		/// <summary>Pairs of circles, one of them on a body, that begin to overlap in this step.</summary>
		static void Collide()
		{
			var colliders = Components<CircleCollider2D>();
			var onBody = colliders.Select(c => c.GetComponent<Rigidbody2D>() != null).ToArray();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					var a = colliders[i];
					var b = colliders[j];
					if (a.gameObject == b.gameObject || !onBody[i] && !onBody[j]) continue;
					// Overlap only sends Enter messages. Nothing pushes solid bodies apart, and no
					// Stay or Exit messages are sent, unlike Unity's collision response.
					if (Vector3.Distance((Vector2)a.transform.position, (Vector2)b.transform.position) >= a.radius + b.radius) {
						touching.Remove((a, b));
					} else if (touching.Add((a, b))) {
						if (a.isTrigger || b.isTrigger) {
							a.gameObject.SendMessage("OnTriggerEnter2D", b);
							b.gameObject.SendMessage("OnTriggerEnter2D", a);
						} else {
							a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
							b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
						}
					}
				}
			}
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

		/// <summary>Clones a prefab or a live object, with its components' field values, into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// Only the components are copied, as shallow copies. Child objects are not cloned,
			// unlike Unity, which instantiates the whole hierarchy.
			foreach (var c in source.components.Where(c => !(c is Transform))) {
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			if (Engine.awake) {
				foreach (var b in clone.components.OfType<MonoBehaviour>()) Engine.Send(b, "Awake");
			}
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.scene.Add(this);
			foreach (var type in components) AddComponent(type);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
			}
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (Engine.awake && c is MonoBehaviour b) Engine.Send(b, "Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() =>
			components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

		/// <summary>
		/// A message that no component handles is silently dropped. Unity's default SendMessage
		/// logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(b, methodName, value);
		}

		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, routine);

		public void StopAllCoroutines()
		{
			foreach (var c in Engine.coroutines.Where(c => c.owner == this)) c.done = true;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// This only adds the object to the parent's child list. It is not removed from any
		/// previous parent, and no position is adjusted, unlike Unity's SetParent.
		/// </summary>
		public void SetParent(Transform parent) => parent.children.Add(this);
	}

	/// <summary>Runs at once up to its first yield, then on in the frames that its yields wait for.</summary>
	public class Coroutine
	{
		internal readonly Object owner;
		internal bool done;
		readonly IEnumerator routine;
		object wait;
		int frame;

		internal Coroutine(Object owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			Engine.coroutines.Add(this);
			Next();
		}

		internal void Resume()
		{
			if (done || frame == Engine.frame) return;
			if (!owner) { done = true; return; }
			if (wait is WaitForSeconds w && Time.time < w.until || wait is Coroutine c && !c.done) return;
			Next();
		}

		void Next()
		{
			frame = Engine.frame;
			if (routine.MoveNext()) wait = routine.Current; else done = true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
		/// <summary>
		/// Every frame lasts exactly 0.02 s here, whereas Unity's deltaTime varies from frame to
		/// frame.
		/// </summary>
		public static float deltaTime => fixedDeltaTime;
		/// <summary>
		/// This is game time here, not the wall-clock time that Unity returns.
		/// </summary>
		public static float realtimeSinceStartup => time;
	}

	/// <summary>The start sets the axes and buttons; GetButtonDown holds for the frame in which a button went down.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>();
		internal static readonly HashSet<string> down = new HashSet<string>();

		public static void SetAxis(string name, float value) => axes[name] = value;

		public static void SetButton(string name, bool pressed)
		{
			if (!pressed) held.Remove(name);
			else if (held.Add(name)) down.Add(name);
		}

		/// <summary>
		/// An axis that was never set reads 0, and a button that was never set reads false. Unity
		/// throws for input names that are not configured.
		/// </summary>
		public static float GetAxisRaw(string name) => axes.GetValueOrDefault(name);
		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		internal static void Reset() { axes.Clear(); held.Clear(); down.Clear(); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : new Vector3();
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1f };

		/// <summary>Rotates v: v + 2w(u × v) + 2u × (u × v), u being the vector part.</summary>
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Cross(u, v) * 2f;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public float mass = 1f, drag;
		public bool isKinematic;
		Vector2 velocity;
		Vector2? moveTo;

		public Vector2 position { get => transform.position; set => transform.position = value; }
		public void MovePosition(Vector2 position) => moveTo = position;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (!isKinematic) velocity += force * ((mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f) / mass);
		}

		public void AddRelativeForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => AddForce(transform.rotation * force, mode);

		internal void Move()
		{
			if (moveTo != null) position = moveTo.Value;
			moveTo = null;
			position += velocity * Time.fixedDeltaTime;
			velocity *= 1f / (1f + drag * Time.fixedDeltaTime);
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	/// <summary>Keeps its bools; a trigger is written as a line, and sends the animation event registered for it.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>Trigger name to the message its clip sends and the seconds into the clip that it does.</summary>
		public readonly Dictionary<string, (string message, float seconds)> events = new Dictionary<string, (string, float)>();

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);

		public void SetTrigger(string name)
		{
			Engine.Say(gameObject.name + ": " + name);
			if (events.TryGetValue(name, out var e)) new Coroutine(this, AnimationEvent(e.message, e.seconds));
		}

		IEnumerator AnimationEvent(string message, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			gameObject.SendMessage(message);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip) => Engine.Say($"{gameObject.name} plays {clip.name} at {volume}");
		public void Play() => PlayOneShot(clip);
		public void PlayDelayed(float delay) => Engine.Say($"{gameObject.name} plays {clip.name} in {delay} s");
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true;
	}

	public class SpriteRenderer : Component
	{
		public int sortingOrder;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		public static Object Load(string path) => prefabs.GetValueOrDefault(path);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Engine.Say("open URL " + url);

		public static void Quit()
		{
			Engine.Say("quit");
			Engine.quit = true;
		}
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Component
	{
		public GameObject currentSelectedGameObject { get; private set; }
		/// <summary>
		/// This only stores the object; no select or deselect events are sent, unlike Unity.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
	}
}
