// Stand-in for the Unity engine (UnityEngine.dll, Unity 4 API): the scene's objects. It holds only
// what the game's scripts call and what the console host needs to build scenes and run frames.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		// False for null and for destroyed objects, as in Unity.
		public static implicit operator bool(Object obj) { return obj != null && !obj.m_destroyed; }

		// The scripts destroy only GameObjects.
		public static void Destroy(Object obj)
		{
			(obj as GameObject)?.Remove();
		}

		public static Object Instantiate(Object original)
		{
			GameObject copy = Clone((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components)
			{
				if (!(component is Transform))
				{
					// Shallow copy: fields pointing at objects inside the original keep pointing
					// there, whereas Unity's Instantiate redirects them to the copy's own objects.
					Component clone = (Component)component.MemberwiseClone();
					clone.gameObject = copy;
					copy.components.Add(clone);
				}
			}
			foreach (Transform child in original.transform.children)
			{
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}

		internal void MarkDestroyed() { m_destroyed = true; }
	}

	public class GameObject : Object
	{
		// Every object of the loaded scene, children and inactive ones included.
		public static readonly List<GameObject> scene = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		bool m_active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { m_active = value; }

		public static GameObject Find(string name)
		{
			return scene.Find(go => go.name == name && go.activeInHierarchy);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		// This object's components of type T, then its children's.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children)
			{
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message no script has is ignored here; Unity's SendMessage by default logs an
			// error for it.
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
			{
				behaviour.Message(methodName, value);
			}
		}

		/// <summary>
		/// Removes at once, unlike Unity, which destroys objects only after the current frame's
		/// update loop.
		/// </summary>
		internal void Remove()
		{
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Remove();
			}
			transform.parent = null;
			components.ForEach(c => c.MarkDestroyed());
			MarkDestroyed();
			scene.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		// Turning a behaviour on, on an active object, calls its OnEnable.
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				// Only turning on sends a message; Unity also calls OnDisable when a behaviour is
				// turned off.
				bool turnedOn = value && !m_enabled;
				m_enabled = value;
				if (turnedOn && gameObject.activeInHierarchy && this is MonoBehaviour behaviour)
				{
					behaviour.Message("OnEnable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// The engine's message: calls this script's method of that name, private or not, with the
		// value when it takes one. An exception is logged and the game goes on, as in Unity.
		public void Message(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform m_parent;

		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				m_parent?.children.Remove(this);
				m_parent = value;
				m_parent?.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Parent position plus local offset only; Unity also applies the parents' rotation and
			// scale.
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Transform FindChild(string name) { return children.Find(child => child.name == name); }

		public void Translate(Vector3 translation) { position += rotation * translation; }
	}
}
