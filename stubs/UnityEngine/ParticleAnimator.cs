// Stand-in for UnityEngine.ParticleAnimator (Unity is not available here): holds the five colours particles fade through.
namespace UnityEngine
{
	public class ParticleAnimator : Component
	{
		private Color[] m_ColorAnimation = { Color.white, Color.white, Color.white, Color.white, Color.white };

		/// A copy of the five colours (get and set copy, as Unity does).
		public Color[] colorAnimation
		{
			get { return (Color[])m_ColorAnimation.Clone(); }
			set { m_ColorAnimation = value != null ? (Color[])value.Clone() : new Color[0]; }
		}
	}
}
