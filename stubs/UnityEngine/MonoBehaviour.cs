// Stand-in for UnityEngine.MonoBehaviour (Unity is not available here): the base of scripts; coroutines and Invoke run in StandIn.Frame.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_onEnableCalled;
		internal bool m_started;

		public bool useGUILayout { get; set; } = true;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// Runs the routine at once up to its first yield; the rest runs in the frame loop.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				return null;
			if ((object)m_gameObject != null && !m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			Engine.Coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine co = StartCoroutine(Engine.CallForResult(this, methodName) as IEnumerator);
			if (co != null)
				co.m_methodName = methodName;
			return co;
		}

		/// Stops the coroutines this script started by that method name (as Unity 4: only those started with the string overload).
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Engine.Coroutines)
				if (ReferenceEquals(co.m_owner, this) && co.m_methodName == methodName)
					co.m_done = true;
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invokes.Add(new Engine.InvokeEntry { Owner = this, Method = methodName, Time = Time.time + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Invokes.Add(new Engine.InvokeEntry { Owner = this, Method = methodName, Time = Time.time + time, Repeat = repeatRate });
		}

		public void CancelInvoke()
		{
			Engine.Invokes.RemoveAll(e => ReferenceEquals(e.Owner, this));
		}

		public void CancelInvoke(string methodName)
		{
			Engine.Invokes.RemoveAll(e => ReferenceEquals(e.Owner, this) && e.Method == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.Invokes.Exists(e => ReferenceEquals(e.Owner, this) && e.Method == methodName);
		}
	}
}
