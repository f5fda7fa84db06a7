// Stand-in for Unity's UnityEngine.Object: names, ids, lifetime (destroyed reads as null), Instantiate and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Ids count up from 1 on one counter shared by every object and clone, whereas Unity's ids can
	/// be negative; Instantiate lacks Unity's position, rotation and parent overloads, and
	/// hideFlags is missing.
	/// </summary>
	public class Object
	{
		static int nextId;
		int instanceId = ++nextId;
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get
			{
				Component c = this as Component;
				if ((object)c != null && (object)c.gameObjectRef != null)
					return c.gameObjectRef.name;
				return objectName;
			}
			set
			{
				Component c = this as Component;
				if ((object)c != null && (object)c.gameObjectRef != null)
					c.gameObjectRef.name = value;
				else
					objectName = value;
			}
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		internal Object Clone()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = ++nextId;
			return copy;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null)
				return false;
			return this == o;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj == null)
				return;
			Engine.DestroyLater(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj == null)
				return;
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component)
				go = ((Component)target).gameObject;
			if ((object)go != null)
				go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate(original);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.LiveObjectsOfType(type))
				return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = Engine.LiveObjectsOfType(type);
			Object[] result = (Object[])Array.CreateInstance(type, list.Count);
			list.CopyTo(result);
			return result;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Engine.LiveObjectsOfType(typeof(T)))
				list.Add((T)o);
			return list.ToArray();
		}
	}
}
