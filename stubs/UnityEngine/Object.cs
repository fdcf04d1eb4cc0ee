// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, MonoBehaviour,
// Transform). Instantiate copies a GameObject with its children and components; Destroy takes effect
// at the end of the frame, after which the object compares equal to null, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Keeps the original's name, unlike Unity, which adds (Clone) to it.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Copy(null, copies);
			foreach (Component component in copies.Values.OfType<Component>())
			{
				component.Remap(copies);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
			{
				Engine.Awake(behaviour);
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Engine.pendingDestroy.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.components.OfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
		}

		static bool Alive(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = Add(new Transform());
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Add(new T());
			if (component is MonoBehaviour behaviour)
			{
				Engine.Awake(behaviour);
			}
			return component;
		}

		private T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			Engine.components.Add(component);
			return component;
		}

		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				Engine.Send(behaviour, methodName);
			}
		}

		// Copies this object under parent; copies maps each original object to its copy.
		internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copies[this] = copy;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component component in components)
			{
				copies[component] = component is Transform ? copy.transform : copy.Add(component.Clone());
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform, copies);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Clone()
		{
			// Copies every field as it is, so arrays and lists are shared with the original and
			// non-serialized fields carry over, unlike Unity, which gives the copy its own
			// serialized data.
			return (Component)MemberwiseClone();
		}

		// Points each field that refers into the copied hierarchy at the copy's counterpart.
		internal void Remap(Dictionary<Object, Object> copies)
		{
			for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.GetValue(this) is Object original && copies.TryGetValue(original, out Object copy))
					{
						field.SetValue(this, copy);
					}
				}
			}
		}
	}

	public class Behaviour : Component
	{
	}

	/// <summary>
	/// No enabled flag: every behaviour on an active object gets its messages, unlike Unity, where
	/// a disabled one gets no Update.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Adds the parent's position alone, unlike Unity, which also applies the parent's
			// rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
	}
}
