// Plain stand-in for the Unity engine, the host of these scripts, which is not rebuilt: only the
// members that src/ and example/ call, each doing its work, and Engine, the host's side (the
// levels, the frames and the messages sent by name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum Space { World, Self }

	/// <summary>
	/// Only Z is defined here, unlike Unity's full key list.
	/// </summary>
	public enum KeyCode { Z }

	/// <summary>
	/// Vector2 and Color have no fields here, unlike Unity's, which hold x, y and r, g, b, a.
	/// </summary>
	public struct Vector2 { }

	public struct Color { }

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x; this.y = y; this.z = z; this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Turns about z by the given degrees; the scripts make no other rotation.
		public static Quaternion Euler(Vector3 euler)
		{
			double half = euler.z * Math.PI / 360;
			return new Quaternion(0, 0, (float)Math.Sin(half), (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(turned.x, turned.y, turned.z);
		}
	}

	public class Object
	{
		public string name;

		// Clones the whole GameObject of a component, with its components and children, and
		// returns the clone's matching component.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a component can be cloned here: a GameObject original throws an invalid cast,
			// while Unity accepts it. The clone also keeps the original's name, where Unity adds
			// "(Clone)".
			Component component = (Component)original;
			GameObject clone = component.gameObject.Clone();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone.components[component.gameObject.components.IndexOf(component)];
		}

		public static void Destroy(Object obj) { Engine.destroyed.Add(obj); }

		/// <summary>
		/// A component target throws an invalid cast here, while Unity keeps that component's
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any tag is accepted here, while Unity throws for a tag that is not defined in its tag
		/// list.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.Where(o => o.tag == tag).ToArray(); }

		/// <summary>
		/// A message that no component handles is dropped silently here, while Unity by default
		/// logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Send(behaviour, methodName, value);
		}

		internal GameObject Clone()
		{
			GameObject clone = new GameObject(name) { tag = tag };
			clone.components = components.Select(c => (Component)c.Copy()).ToList();
			clone.components.ForEach(c => c.gameObject = clone);
			clone.transform = (Transform)clone.components[0];
			clone.transform.children = new List<Transform>();
			foreach (Transform child in transform.children)
			{
				Transform copy = child.gameObject.Clone().transform;
				copy.parentTransform = clone.transform;
				clone.transform.children.Add(copy);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
	}

	// Children keep their place and turn relative to their parent.
	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}
	}

	public class Material : Object { }

	public class GUISkin : Object { }

	public class Renderer : Component
	{
		public Material material;
		public bool isVisible { get; internal set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		// A force along the body's own axes, applied over one physics step to a mass of 1.
		public void AddRelativeForce(Vector3 force) { velocity = velocity + transform.rotation * force * Engine.fixedStep; }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	// Orthographic, looking along z from its transform.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		/// <summary>
		/// Takes the first camera in the scene, while Unity takes the one tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.scene.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		float pixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			return new Vector3(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit, offset.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + new Vector3((position.x - Screen.width / 2f) / pixelsPerUnit, (position.y - Screen.height / 2f) / pixelsPerUnit, position.z);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }

		// A repeatRate of 0 calls the method once.
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { behaviour = this, methodName = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Time
	{
		public static float deltaTime, time;
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
	}

	public static class Input
	{
		/// <summary>
		/// Keys give -1, 0 or 1 at once, without Unity's smoothing. Every axis name except
		/// Horizontal reads the up and down keys.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			return axisName == "Horizontal" ? Axis("right", "left") : Axis("up", "down");
		}

		static float Axis(string positive, string negative) { return (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0); }

		public static bool GetKey(string name) { return Engine.held.Contains(name); }

		public static bool GetKey(KeyCode key) { return GetKey(key.ToString().ToLowerInvariant()); }

		public static bool GetKeyUp(string name) { return Engine.released.Contains(name); }
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static int? levelToLoad;

		public static void LoadLevel(int index) { levelToLoad = index; }

		/// <summary>
		/// An unknown name gives index -1, which is still queued and loaded here, while Unity
		/// refuses the load with an error.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.levels, name)); }
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random();

		public static void InitState(int seed) { generator = new System.Random(seed); }

		public static int Range(int min, int max) { return generator.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string GetString(string key) { return prefs.GetValueOrDefault(key) as string ?? ""; }

		public static void SetString(string key, string value) { prefs[key] = value; }

		public static int GetInt(string key) { return prefs.GetValueOrDefault(key) is int value ? value : 0; }

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
	}

	// What is drawn goes into Engine.drawn for the host to show; the host's typing goes into the
	// text field, and its click presses the button with that label.
	public static class GUI
	{
		public static GUISkin skin;

		public static string TextField(Rect position, string text)
		{
			text += Engine.typed;
			Engine.typed = null;
			Engine.drawn.Add("field: " + text);
			return text;
		}

		public static bool Button(Rect position, string text)
		{
			Engine.drawn.Add("button: " + text);
			if (Engine.clicked != text)
				return false;
			Engine.clicked = null;
			return true;
		}

		public static void Label(Rect position, string text) { Engine.drawn.Add("label: " + text); }
	}

	// The host's side: the build settings, level loads and frames.
	public static class Engine
	{
		internal const float fixedStep = 0.02f;
		public static string[] levels;
		public static Action<int> build;
		public static List<GameObject> scene = new List<GameObject>();
		public static List<string> drawn = new List<string>();
		public static HashSet<string> held = new HashSet<string>(), released = new HashSet<string>();
		public static string typed, clicked;
		internal static List<Object> destroyed = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static HashSet<(Rigidbody, Rigidbody)> contacts = new HashSet<(Rigidbody, Rigidbody)>();
		static float physicsTime;

		internal class Invocation
		{
			public MonoBehaviour behaviour;
			public string methodName;
			public float next, rate;
		}

		public static void Reset()
		{
			scene.Clear(); drawn.Clear(); held.Clear(); released.Clear(); destroyed.Clear(); invokes.Clear(); contacts.Clear();
			PlayerPrefs.prefs.Clear();
			typed = clicked = null;
			GUI.skin = null;
			Time.time = Time.deltaTime = Time.levelLoadTime = physicsTime = 0;
			Application.loadedLevel = 0;
			Application.levelToLoad = null;
			Random.generator = new System.Random();
		}

		// Destroys every object not kept, then builds the level.
		public static void Load(int level)
		{
			Application.levelToLoad = null;
			scene.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(Remove);
			Application.loadedLevel = level;
			Time.levelLoadTime = Time.time;
			build(level);
		}

		// Takes an object out of the running scene, to serve as a prefab.
		public static void Prefab(GameObject gameObject) { Remove(gameObject); }

		public static void Frame(float deltaTime)
		{
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			Time.deltaTime = fixedStep;
			for (; physicsTime + fixedStep <= Time.time; physicsTime += fixedStep)
			{
				SendAll("FixedUpdate");
				Physics();
			}
			Time.deltaTime = deltaTime;
			foreach (Invocation call in invokes.Where(c => c.next <= Time.time).ToList())
			{
				Send(call.behaviour, call.methodName);
				call.next += call.rate;
				if (call.rate <= 0)
					invokes.Remove(call);
			}
			SendAll("Update");
			drawn.Clear();
			SendAll("OnGUI");
			foreach (Renderer renderer in Components<Renderer>())
			{
				Vector3 point = Camera.main.WorldToScreenPoint(renderer.transform.position);
				bool visible = point.z > 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height;
				if (renderer.isVisible && !visible)
					renderer.gameObject.SendMessage("OnBecameInvisible");
				renderer.isVisible = visible;
			}
			destroyed.ForEach(Remove);
			destroyed.Clear();
			released.Clear();
			typed = clicked = null;
			if (Application.levelToLoad is int level)
				Load(level);
			invokes.RemoveAll(c => !scene.Contains(c.behaviour.gameObject) || !c.behaviour.gameObject.components.Contains(c.behaviour));
		}

		// Bodies move by their velocity and fall unless gravity is off; two bodies that come closer
		// than 1 unit send OnCollisionEnter once to each side.
		static void Physics()
		{
			List<Rigidbody> bodies = Components<Rigidbody>();
			foreach (Rigidbody body in bodies)
			{
				if (body.useGravity)
					body.velocity = body.velocity + new Vector3(0, -9.81f, 0) * fixedStep;
				body.transform.position = body.transform.position + body.velocity * fixedStep;
			}
			HashSet<(Rigidbody, Rigidbody)> touching = new HashSet<(Rigidbody, Rigidbody)>();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
					if ((bodies[i].transform.position - bodies[j].transform.position).magnitude < 1)
						touching.Add((bodies[i], bodies[j]));
			foreach ((Rigidbody a, Rigidbody b) in touching.Except(contacts))
			{
				a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
				b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
			}
			contacts = touching;
		}

		static void Remove(Object target)
		{
			if (target is Component component)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject)target;
			scene.Remove(gameObject);
			gameObject.transform.children.ForEach(child => Remove(child.gameObject));
		}

		internal static List<T> Components<T>() { return scene.SelectMany(o => o.components).OfType<T>().ToList(); }

		static void SendAll(string methodName)
		{
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(b => b.started))
				Send(behaviour, methodName);
		}

		// Messages are found by name, as Unity does; a null value calls the method with no argument.
		internal static void Send(MonoBehaviour behaviour, string methodName, object value = null)
		{
			// GetMethod finds only public methods, so a private Start, Update or handler is never
			// called here, unlike in Unity.
			MethodInfo method = behaviour.GetType().GetMethod(methodName);
			if (method != null)
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
		}
	}
}
