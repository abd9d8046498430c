/// <summary>
/// Interface for objects that supply mesh data, a font type and a builder id, and raise an event
/// when their mesh changes.
/// </summary>
public interface IManaged
{
	event MeshChangedDelegate OnMeshChanged;
	TFontType FontType { get; }
	string MeshBuilderId { get; }

	MeshData getMeshData();
}
