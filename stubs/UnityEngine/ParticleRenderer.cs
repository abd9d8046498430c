// Stand-in for UnityEngine.ParticleRenderer (Unity is not available here): a Renderer for a ParticleEmitter's particles.
namespace UnityEngine
{
	public class ParticleRenderer : Renderer
	{
	}
}
