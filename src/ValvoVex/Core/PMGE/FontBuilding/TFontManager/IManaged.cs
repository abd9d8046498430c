/// <summary>
/// A piece of mesh that a <see cref="MeshBuilder"/> merges into its final mesh, one builder per font type and builder id
/// (see <see cref="TFontRepository"/>).
/// </summary>
public interface IManaged
{
	/// <summary>
	/// Raised whenever the piece's mesh changes (position, rotation, scale).
	/// </summary>
	event MeshChangedDelegate OnMeshChanged;

	/// <summary>
	/// The font type, which picks the builder's material.
	/// </summary>
	TFontType FontType { get; }

	/// <summary>
	/// The id of the builder that merges this piece.
	/// </summary>
	string MeshBuilderId { get; }

	/// <summary>
	/// Returns the piece's mesh, already placed in world space.
	/// </summary>
	MeshData getMeshData();
}
