// Stand-in for UnityEngine.Object (Unity is not available here): names, instance ids, Destroy/Instantiate and Unity's "destroyed equals null".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal static int nextInstanceId = 1;

		private string m_name = "";
		internal int m_instanceId;
		internal bool m_destroyed;

		public Object()
		{
			m_instanceId = nextInstanceId++;
		}

		public string name
		{
			get
			{
				Component c = this as Component;
				if (c != null && (object)c.m_gameObject != null)
					return c.m_gameObject.name;
				return m_name;
			}
			set
			{
				Component c = this as Component;
				if (c != null && (object)c.m_gameObject != null)
					c.m_gameObject.name = value;
				else
					m_name = value;
			}
		}

		/// Unity throws this when a destroyed object is used (code relies on it: GameObjectCache catches it).
		internal void CheckAlive()
		{
			if (m_destroyed)
				throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.\nYour script should either check if it is null or you should not destroy the object.");
		}

		public int GetInstanceID()
		{
			return m_instanceId;
		}

		public override int GetHashCode()
		{
			return m_instanceId;
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && o == null)
				return false;
			return CompareBaseObjects(this, o);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// Unity's comparison: a destroyed object equals null; two live objects are equal when they are the same object.
		private static bool CompareBaseObjects(Object lhs, Object rhs)
		{
			bool lhsNull = (object)lhs == null;
			bool rhsNull = (object)rhs == null;
			if (lhsNull && rhsNull)
				return true;
			if (rhsNull)
				return lhs.m_destroyed;
			if (lhsNull)
				return rhs.m_destroyed;
			return ReferenceEquals(lhs, rhs);
		}

		public static bool operator ==(Object x, Object y)
		{
			return CompareBaseObjects(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !CompareBaseObjects(x, y);
		}

		public static implicit operator bool(Object exists)
		{
			return (object)exists != null && !exists.m_destroyed;
		}

		/// Destroys the object at the end of the frame (after t seconds if given).
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj == null)
				return;
			Engine.ScheduleDestroy(obj, Time.time + t);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj == null)
				return;
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).m_gameObject;
			if ((object)go != null)
				go.transform.root.gameObject.m_dontDestroyOnLoad = true;
		}

		/// Every active scene object of that type (GameObject or component; no prefab assets, inactive or destroyed ones, as Unity);
		/// the array has the asked element type, so `as GameObject[]` works.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c))
						found.Add(c);
			}
			Object[] result = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++)
				result[i] = found[i];
			return result;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		/// A field-by-field copy with its own instance id (Instantiate of an asset such as a Material).
		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_instanceId = nextInstanceId++;
			copy.m_destroyed = false;
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}
	}
}
