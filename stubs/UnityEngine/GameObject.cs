// Stand-in for UnityEngine.GameObject (Unity is not available here): components, activity, lookup by name/tag, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal readonly Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_isAsset;
		internal bool m_dontDestroyOnLoad;
		private string m_tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Engine.Register(this);
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
		}

		public Transform transform { get { CheckAlive(); return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// This stub stores any string as the tag. Unity throws a UnityException when the tag is
		/// not defined in the project's tag list, so a mistyped tag that works here would fail in
		/// Unity, and so would FindWithTag with that tag.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public int layer { get; set; }

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; (object)t != null; t = t.m_parent)
					if (!t.m_gameObject.m_activeSelf)
						return false;
				return true;
			}
		}

		/// Unity 4's old flag: reads activeInHierarchy, writes SetActive.
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			CheckAlive();
			if (m_activeSelf == value)
				return;
			m_activeSelf = value;
			Engine.RefreshTree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			CheckAlive();
			foreach (GameObject go in Engine.Subtree(this))
				go.m_activeSelf = state;
			Engine.RefreshTree(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// Adds the component (and the ones its [RequireComponent] names); Awake then OnEnable at once, unless inside a load.
		public Component AddComponent(Type componentType)
		{
			CheckAlive();
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed == typeof(Renderer) ? typeof(MeshRenderer) : needed == typeof(Collider) ? typeof(BoxCollider) : needed);
			return Engine.Attach(this, componentType);
		}

		public T GetComponent<T>()
		{
			CheckAlive();
			foreach (Component c in m_components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			CheckAlive();
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (c.GetType().Name == type)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_components)
				if (c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			foreach (GameObject go in Engine.Subtree(this))
				if (go.activeInHierarchy)
				{
					T found = go.GetComponent<T>();
					if (found != null)
						return found;
				}
			return default(T);
		}

		public Component GetComponentInChildren(Type type)
		{
			foreach (GameObject go in Engine.Subtree(this))
				if (go.activeInHierarchy)
				{
					Component found = go.GetComponent(type);
					if ((object)found != null)
						return found;
				}
			return null;
		}

		/// Components of self and descendants, inactive objects left out unless asked for (as Unity).
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.Subtree(this))
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is T)
							found.Add((T)(object)c);
			return found.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject go in Engine.Subtree(this))
				if (includeInactive || go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (type.IsInstanceOfType(c))
							found.Add(c);
			Component[] result = (Component[])Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), found.Count);
			found.CopyTo(result);
			return result;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, value, true, options);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (GameObject go in Engine.Subtree(this))
				received |= Engine.SendMessage(go, methodName, parameter, parameter != null, SendMessageOptions.DontRequireReceiver);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for (Transform t = m_transform; (object)t != null; t = t.m_parent)
				received |= Engine.SendMessage(t.m_gameObject, methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public bool CompareTag(string tag)
		{
			return m_tag == tag;
		}

		/// An active scene object by name, or by path from a root ("a/b/c").
		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in Engine.LiveObjects())
					if ((object)go.m_transform.m_parent == null && go.name == rootName && go.m_activeSelf)
					{
						if (slash < 0)
							return go;
						Transform t = go.m_transform.Find(path.Substring(slash + 1));
						if ((object)t != null && t.m_gameObject.activeInHierarchy)
							return t.m_gameObject;
					}
				return null;
			}
			foreach (GameObject go in Engine.LiveObjects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects())
				if (go.m_tag == tag && go.activeInHierarchy)
					found.Add(go);
			return found.ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// The name is the enum name, e.g. "Cube". Every type here gets a BoxCollider, and its
			// MeshFilter has no mesh. Unity gives a Sphere a SphereCollider, a Capsule or Cylinder
			// a CapsuleCollider and a Plane a MeshCollider, and assigns the matching built-in
			// mesh.
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}
	}
}
