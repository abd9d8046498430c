// Stand-in for UnityEngine.Collider (Unity is not available here): an enabled flag and bounds around the object (there is no geometry).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		/// A unit box at the object's world position, scaled by its lossy scale.
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
}
