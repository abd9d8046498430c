// Stand-in for UnityEngine.Component (Unity is not available here): the owner GameObject and forwards to it.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_deferred;

		public GameObject gameObject { get { CheckAlive(); return m_gameObject; } }
		public Transform transform { get { CheckAlive(); return (object)m_gameObject == null ? null : m_gameObject.m_transform; } }
		/// <summary>
		/// Unlike gameObject and transform, tag, active and every forward below make no CheckAlive
		/// call of their own, so on a destroyed component they go straight to its GameObject; Unity
		/// throws MissingReferenceException for any of these on a destroyed component.
		/// </summary>
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		/// Unity 4's old flag on components (Transform.active): the GameObject's.
		public bool active { get { return m_gameObject.active; } set { m_gameObject.active = value; } }

		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Animation animation { get { return m_gameObject.animation; } }
		public ParticleEmitter particleEmitter { get { return m_gameObject.particleEmitter; } }
		public ParticleSystem particleSystem { get { return m_gameObject.particleSystem; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return m_gameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_gameObject.GetComponentsInChildren(type, includeInactive); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_gameObject.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_gameObject.SendMessageUpwards(methodName, value, options); }

		public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }
	}
}
