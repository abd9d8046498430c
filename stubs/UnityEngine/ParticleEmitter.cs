// Stand-in for UnityEngine.ParticleEmitter (Unity is not available here): holds its switches; no particles exist.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		private bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		/// Whether it emits particles continuously.
		public bool emit { get; set; } = true;

		/// Emits a burst of particles: nothing to hold here.
		public void Emit()
		{
		}

		/// Removes all particles: there are none here.
		public void ClearParticles()
		{
		}
	}
}
