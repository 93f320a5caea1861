// A stand-in for the Unity engine (UnityEngine), not Unity itself: the scene's objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private static int lastId;
		private int id = ++lastId;
		private string objectName = string.Empty;

		public virtual string name { get { return this.objectName; } set { this.objectName = value; } }

		public int GetInstanceID() { return this.id; }

		/// <summary>Clones a GameObject, or a component's GameObject, into the scene; returns the clone's counterpart of original.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			GameObject clone = new GameObject(source.name) { tag = source.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component part in source.components.Skip(1))
			{
				Component copy = (Component)((Object)part).MemberwiseClone();
				copy.id = ++lastId;
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			foreach (Component part in clone.components.ToArray())
			{
				Engine.Send(part, "Awake");
			}
			return component == null ? clone : clone.components[source.components.IndexOf(component)];
		}

		/// <summary>Takes a GameObject out of the scene, children included, at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.destroyed.Add((GameObject)obj);
		}

		/// <summary>The components of the given type on objects in the scene.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.scene.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool inScene;
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();

		public GameObject(string name) : this(name, true)
		{
		}

		/// <summary>With inScene false the object is a prefab: kept out of the scene, it gets no messages.</summary>
		public GameObject(string name, bool inScene)
		{
			this.name = name;
			this.transform.gameObject = this;
			this.components.Add(this.transform);
			this.inScene = inScene;
			if (inScene)
			{
				Engine.scene.Add(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			if (this.inScene)
			{
				Engine.Send(component, "Awake");
			}
			return component;
		}

		public Component GetComponent(Type type)
		{
			return this.components.Find(type.IsInstanceOfType);
		}

		/// <summary>Matches the component's class or any class it derives from.</summary>
		public Component GetComponent(string type)
		{
			return this.components.Find(c => { for (Type t = c.GetType(); t != null; t = t.BaseType) { if (t.Name == type) return true; } return false; });
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.Find(o => o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.FindAll(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return this.gameObject.transform; } }
		public override string name { get { return this.gameObject.name; } set { this.gameObject.name = value; } }
		public Rigidbody rigidbody { get { return (Rigidbody)this.GetComponent(typeof(Rigidbody)); } }
		public Renderer renderer { get { return (Renderer)this.GetComponent(typeof(Renderer)); } }
		public AudioSource audio { get { return (AudioSource)this.GetComponent(typeof(AudioSource)); } }

		public Component GetComponent(Type type) { return this.gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return this.gameObject.GetComponent(type); }
	}

	/// <summary>Position and rotation are kept in world space; the parent only groups.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get
			{
				return this.parentTransform;
			}
			set
			{
				if (this.parentTransform != null)
				{
					this.parentTransform.children.Remove(this);
				}
				this.parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public int childCount { get { return this.children.Count; } }

		public Vector3 eulerAngles { get { return this.rotation.eulerAngles; } set { this.rotation = Quaternion.Euler(value); } }

		/// <summary>Turns in the object's own axes.</summary>
		public void Rotate(Vector3 eulers)
		{
			this.rotation = this.rotation * Quaternion.Euler(eulers);
		}

		public IEnumerator GetEnumerator()
		{
			return this.children.GetEnumerator();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		internal bool sleeping;
		internal int calmSteps;

		public bool IsSleeping() { return this.sleeping; }

		public void AddForce(Vector3 force)
		{
			this.velocity += force * (Engine.step / this.mass);
			this.sleeping = false;
			this.calmSteps = 0;
		}

		/// <summary>The arm from the body to the position turns part of the force into spin.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			this.AddForce(force);
			this.angularVelocity += Vector3.Cross(position - this.transform.position, force) * (Engine.step / (0.4f * this.mass * Engine.radius * Engine.radius));
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
	}

	public class AudioSource : Component
	{
		public bool enabled = true;
		public float volume = 1f;
		private float playingUntil = -1f;

		public bool isPlaying { get { return Engine.time < this.playingUntil; } }

		/// <summary>Plays for a quarter of a second and prints a line for it.</summary>
		public void Play()
		{
			this.playingUntil = Engine.time + 0.25f;
			Console.WriteLine("sound: {0} at volume {1:0.00}", this.name, this.volume);
		}
	}

	/// <summary>An orthographic camera looking straight down, screen up along world z.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				GameObject camera = Engine.scene.Find(o => o.tag == "MainCamera");
				return camera == null ? null : (Camera)camera.GetComponent(typeof(Camera));
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float halfWidth = this.orthographicSize * Screen.width / Screen.height;
			Vector3 eye = this.transform.position;
			return new Vector3(eye.x + (2f * screen.x / Screen.width - 1f) * halfWidth, eye.y - screen.z, eye.z + (2f * screen.y / Screen.height - 1f) * this.orthographicSize);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			float halfWidth = this.orthographicSize * Screen.width / Screen.height;
			Vector3 eye = this.transform.position;
			return new Vector3(((world.x - eye.x) / halfWidth + 1f) * Screen.width / 2f, ((world.z - eye.z) / this.orthographicSize + 1f) * Screen.height / 2f, eye.y - world.y);
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;

		public Transform transform { get { return this.gameObject.transform; } }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName)
		{
		}
	}
}
