// Stand-in for the Unity engine (UnityEngine), which no registry serves: only the members the game's
// scripts call, with no physics and no rendering. Host.cs beside it plays the player's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Unity removes the object at the end of the frame and can also destroy a single
		/// component. This stub takes a GameObject and its children out of Host.objects at once and
		/// ignores any other Object.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject == null || gameObject.destroyed) return;
			gameObject.transform.parent = null;
			gameObject.Remove();
		}

		/// <summary>
		/// Unity copies the original with all its components and children. This stub's clone is a
		/// bare GameObject that keeps only the name with (Clone) added, the tag and the given pose.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.tag = ((GameObject)original).tag;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject gameObject in Host.objects)
			{
				Component found = gameObject.activeInHierarchy ? gameObject.GetComponent(type) : null;
				if (found != null) return found;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
				if (type.IsInstanceOfType(component)) return component;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Host.Call(component, "Awake");
			return component;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in Host.objects)
				if (gameObject.name == name && gameObject.activeInHierarchy) return gameObject;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject gameObject in Host.objects)
				if (gameObject.tag == tag && gameObject.activeInHierarchy) return gameObject;
			return null;
		}

		internal void Remove()
		{
			destroyed = true;
			Host.objects.Remove(this);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	// World position and Euler angles; moving or turning a transform moves or turns its children by as much.
	public class Transform : Component
	{
		Vector3 worldPosition, angles;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 move = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) child.position += move;
			}
		}

		public Vector3 eulerAngles
		{
			get { return angles; }
			set
			{
				// Unity turns children about the parent's pivot, which moves their positions. This
				// stub only adds the same Euler change to each child's angles and leaves their
				// positions as they were.
				Vector3 turn = value - angles;
				angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
				foreach (Transform child in children) child.eulerAngles += turn;
			}
		}

		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = angles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(Vector3 eulers) { eulerAngles += eulers; }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			eulerAngles = new Vector3(-Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		static float Wrap(float degrees)
		{
			degrees %= 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}
	}

	/// <summary>
	/// Unity's physics moves a body by its velocity and applies drag. This stub simulates nothing,
	/// so these fields only hold whatever is set.
	/// </summary>
	public class Rigidbody : Component
	{
		public float drag;
		public bool isKinematic;
		public Vector3 velocity, angularVelocity;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material : Object { public Texture mainTexture; }
	public class Texture : Object { }
	public class Mesh : Object { }
	public class MeshFilter : Component { public Mesh mesh; }
	public class Collider : Component { }
	public class MeshCollider : Collider { public Mesh sharedMesh; }
	public class Camera : Behaviour { }
	public class AudioListener : Behaviour { }

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint { public Vector3 point; }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	// Kept as Euler angles: the scripts copy rotations and read their eulerAngles, nothing more.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			int index = Host.scenes.FindIndex(scene => string.Equals(scene.name, name, StringComparison.OrdinalIgnoreCase));
			if (index < 0) Debug.LogError("Level '" + name + "' is not in the build");
			else LoadLevel(index);
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Host.scenes.Count) Debug.LogError("Level " + index + " is not in the build");
			else Host.pending = index;
		}

		/// <summary>
		/// Unity opens the URL in the system browser; this stub only logs it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	// Kept in memory for the process; a missing key reads 0, 0f or "".
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T missing)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : missing;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	// There is no art: each load is a blank placeholder of the asked type, named after its path.
	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = path;
			return asset;
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color32 ambientLight;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Unity vibrates the device; this stub only logs it.
		/// </summary>
		public static void Vibrate() { Debug.Log("Vibrate"); }
	}
}
