// Stand-in for Unity's UnityEngine.Object: names, Unity's null meaning for destroyed objects, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if(ReferenceEquals(a, b)) return true;
			return IsNull(a) && IsNull(b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : (other == null && destroyed);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Gives the short type name, such as "Cube (GameObject)", where Unity gives the full name,
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object obj)
		{
			if(IsNull(obj)) return;
			Host.destroyQueue.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if(IsNull(obj)) return;
			Host.DestroyNow(obj);
		}

		/// <summary>
		/// Does nothing in this stub, while Unity keeps the target alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach(GameObject go in GameObject.all)
			{
				if(!go.activeInHierarchy) continue;
				T found = go.GetComponent<T>();
				if(found != null) return found;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach(GameObject go in GameObject.all)
			{
				if(go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			Transform source = Source(original).transform;
			return Instantiate(original, source.localPosition, source.localRotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, Source(original), position, rotation);
		}

		private static GameObject Source(Object original)
		{
			return original is Component ? ((Component)original).gameObject : (GameObject)original;
		}

		private static Object Clone(Object original, GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyHierarchy(source, null, map);
			foreach(KeyValuePair<Object, Object> pair in map)
			{
				if(pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			Host.Register(copy);
			return map[original];
		}

		private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfField = source.activeSelfField;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if(parent != null) copy.transform.SetParentInternal(parent);
			foreach(Component c in source.components)
			{
				if(c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = cc;
				copy.Attach(cc);
				if(c is Behaviour) ((Behaviour)cc).enabledField = ((Behaviour)c).enabledField;
			}
			foreach(Transform child in source.transform.children.ToArray())
			{
				CopyHierarchy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		private static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for(Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(f.IsInitOnly || f.IsNotSerialized) continue;
					if(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
			}
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach(FieldInfo f in SerializedFields(from.GetType()))
			{
				if(!IsSerializable(f.FieldType)) continue;
				f.SetValue(to, CloneValue(f.GetValue(from), map));
			}
		}

		private static bool IsSerializable(Type t)
		{
			if(t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if(t.IsArray) return IsSerializable(t.GetElementType());
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if(t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
		}

		private static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			if(value == null) return null;
			Object unityObject = value as Object;
			if(!ReferenceEquals(unityObject, null))
			{
				Object mapped;
				return map.TryGetValue(unityObject, out mapped) ? mapped : value;
			}
			Type t = value.GetType();
			if(t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.Namespace == "UnityEngine" && !t.IsArray)) return value;
			if(t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for(int i = 0; i < source.Length; i++) copy.SetValue(CloneValue(source.GetValue(i), map), i);
				return copy;
			}
			if(value is IList && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach(object item in (IList)value) copy.Add(CloneValue(item, map));
				return copy;
			}
			// Like Unity's deserializer, a class without a parameterless constructor is made without running one.
			object clone = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, clone, map);
			return clone;
		}
	}
}
