/// <summary>
/// Tells a <see cref="MeshBuilder"/> that the mesh of a managed object has changed and must be merged again.
/// </summary>
/// <param name="sender">The managed object whose mesh changed.</param>
public delegate void MeshChangedDelegate(object sender);
