// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, Renderer, Collider, BoxCollider, TextMesh, Camera, AudioSource and the
// asset types): names, tags, the active flag, the transform hierarchy, components and messages, with
// Unity's rules. The lifecycle, coroutines and the scene live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	internal sealed class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Object
	{
		string objectName;
		internal bool destroyed;

		/// <summary>
		/// The setter is internal, so game code cannot rename an object here, while Unity's
		/// Object.name can be set from any script.
		/// </summary>
		public virtual string name { get { return objectName; } internal set { objectName = value; } }

		internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static bool operator ==(Object x, Object y)
		{
			bool a = IsAlive(x), b = IsAlive(y);
			if (!a || !b)
				return a == b;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return IsAlive(exists); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool placeholder;
		internal readonly bool inScene;
		readonly Transform ownTransform;

		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws for a tag that
		/// is not defined in the project.
		/// </summary>
		public string tag { get; set; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.inScene = inScene;
			tag = "Untagged";
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			this.name = name;
			if (inScene)
				Engine.Register(this);
		}

		public override string name
		{
			get { return base.name; }
			internal set
			{
				string old = base.name;
				base.name = value;
				if (inScene)
					Engine.Rename(this, old);
			}
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Engine.ActivationChanged(this, !was);
		}

		// A blank placeholder of the unwritten scene gets the stand-in component it is asked for.
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			if (placeholder && type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract && typeof(Component).IsAssignableFrom(type))
				return AddComponent(type);
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		internal Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, Engine.NoArgs, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, new object[] { value }, options);
		}

		// The active object of that name; an inactive one gives null. A name that no object has
		// yet gets a blank placeholder, since the scene itself is not written.
		public static GameObject Find(string name) { return Engine.Find(name); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		/// <summary>
		/// Read-only here, while Unity's Component.tag can also be set and changes the object's
		/// tag.
		/// </summary>
		public string tag { get { return owner.tag; } }
		public override string name { get { return owner.name; } internal set { owner.name = value; } }
		public AudioSource audio { get { return (AudioSource)owner.GetComponent(typeof(AudioSource)); } }
		public Renderer renderer { get { return owner.renderer; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null && script.awakened && owner.activeInHierarchy)
					Engine.Call(script, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakened;
		internal bool started;
		internal Action update;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 local = Vector3.zero;
		Vector3 scale = Vector3.one;
		Quaternion turn = Quaternion.identity;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();

		internal Vector3 lossyScale { get { return up == null ? scale : Mul(up.lossyScale, scale); } }

		public Transform parent
		{
			get { return up; }
			set
			{
				bool was = owner.activeInHierarchy;
				Vector3 worldPosition = position;
				Vector3 worldScale = lossyScale;
				if (up != null)
					up.children.Remove(this);
				up = value;
				if (up != null)
					up.children.Add(this);
				position = worldPosition;
				localScale = up == null ? worldScale : Div(worldScale, up.lossyScale);
				if (was != owner.activeInHierarchy)
					Engine.ActivationChanged(owner, !was);
			}
		}

		// World positions follow the parents' positions and scales; rotations are not composed.
		public Vector3 position
		{
			get { return up == null ? local : up.position + Mul(up.lossyScale, local); }
			set { local = up == null ? value : Div(value - up.position, up.lossyScale); }
		}

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		/// <summary>
		/// Only the engine can set the rotation here, while Unity's Transform.rotation can be set
		/// from any script.
		/// </summary>
		public Quaternion rotation { get { return turn; } internal set { turn = value; } }

		// A copy's child takes its place without moving: its local values are copied after.
		internal void Adopt(Transform parent)
		{
			up = parent;
			if (up != null)
				up.children.Add(this);
		}

		public void Translate(Vector3 translation) { position = position + translation; }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// A plain shared reference in this stub, unlike Unity, where reading renderer.material
		/// gives the renderer its own copy of the material.
		/// </summary>
		public Material material { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		Vector3 boxCenter;
		Vector3 boxSize = Vector3.one;

		public Vector3 center { get { return boxCenter; } set { boxCenter = value; } }
		public Vector3 size { get { return boxSize; } set { boxSize = value; } }
	}

	/// <summary>
	/// Has no members in this stub, while Unity's TextMesh has text, font, color and other
	/// settings.
	/// </summary>
	public class TextMesh : Component { }

	public class AudioClip : Object { }

	public class Material : Object { }

	public class TextAsset : Object
	{
		internal string content;
		public string text { get { return content; } }
	}

	// Sound is presentation and inert; a blank clip has no length, so only a looping source keeps
	// playing until it is stopped.
	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float time { get; set; }
		public float volume { get; set; } = 1;
		public bool isPlaying { get { return playing && loop; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
