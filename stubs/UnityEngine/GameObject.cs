// Stand-in for Unity's GameObject: components, tags and layers, activation and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();

		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool inScene;
		private Transform _transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {}

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			if(register) Host.Register(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public bool activeSelf
		{
			get { return activeSelfField; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if(destroyed || !inScene || !activeSelfField) return false;
				Transform parent = _transform.parent;
				return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if(activeSelfField == value) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if(was != activeInHierarchy) Host.ActivationChanged(this, !was);
		}

		internal void Attach(Component c)
		{
			c.gameObjectField = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			foreach(RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if(GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
			}
			if(activeInHierarchy) Host.Awaken(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach(Component c in components)
			{
				if(type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach(Component c in components)
			{
				if(c is T && !c.destroyed) found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			foreach(T c in GetComponentsInChildren<T>(false)) return c;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if(!includeInactive && !go.activeSelfField) return;
			found.AddRange(go.GetComponents<T>());
			foreach(Transform child in go.transform.children)
			{
				Collect(child.gameObject, includeInactive, found);
			}
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach(Component c in components.ToArray())
			{
				if(c is MonoBehaviour && !c.destroyed)
				{
					received |= Host.Invoke(c, methodName, value);
				}
			}
			if(!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
			}
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach(GameObject go in all)
			{
				if(go.tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}
	}
}
