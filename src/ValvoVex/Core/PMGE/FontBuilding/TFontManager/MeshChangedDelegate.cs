/// <summary>
/// Callback signature for mesh-change notifications, passing only the sender.
/// </summary>
public delegate void MeshChangedDelegate(object sender);
