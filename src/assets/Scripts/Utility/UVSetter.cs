using AssemblyCSharp.UVUtils;
using UnityEngine;

/// <summary>
/// Shows a picture of the texture atlas on this object's mesh (stars, locks, signs, icons).
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class UVSetter : MonoBehaviour
{
	private UVMapper uvMapper = new UVMapper();

	/// <summary>
	/// Maps this object's mesh onto the given atlas picture.
	/// </summary>
	/// <param name="image">The picture's rectangle on the atlas.</param>
	public void SetUVs(AtlasImagePosition image)
	{
		uvMapper.RecalculateUVs(image, GetComponent<MeshFilter>().mesh, gameObject);
	}
}
