using UnityEngine;

/// <summary>
/// Holds transform informations of any GameObject, with the ability to parse said informations from the dot-notation string
/// </summary>
public class SnapshotData
{
    /// <summary>
    /// Gets or sets the name of the game object.
    /// Can be a 'hook' (think hookshot) to manage to locate the given object in the scene's current hierarchy.
    /// Icky fix for when using the reflection flags "IgnoreRootGameObjectName". in that cause, you have to change 'hooks' manually for the given snapshot to be accuratley positioned in the scene.
    /// </summary>
    /// <value>The name of the game object.</value>
    public string GameObjectName { get; set; }
	public Vector3 Position { get; set; }
    public Quaternion Rotation { get; set; }
	public Vector3 LocalPosition{ get; set; }
    public Quaternion LocalRotation{ get; set; }

    public SnapshotData(Transform t)
    {
        GameObjectName = t.gameObject.name;
        Position = t.position;
        Rotation = t.rotation;
        LocalPosition = t.localPosition;
        LocalRotation = t.localRotation;
    }

    /// <summary>
    /// Parses the ToString format: five ';'-separated fields, with four components for each
    /// rotation. Too few parts throw IndexOutOfRangeException, and bad numbers throw
    /// FormatException.
    /// </summary>
    public SnapshotData(string s)
    {
        // Every '[' and ']' is removed, including any inside the name, so names must not contain
        // them or ';'.
        string serialized = s.Replace("[", string.Empty);
        serialized = serialized.Replace("]", string.Empty);

        string[] headers = serialized.Split(';');
        
        GameObjectName = headers[0];

        // Clean Vector / Quaternion string representations for parsing
        for (int i = 1; i < 5; i++)
        {
            headers[i] = headers[i].Replace(" ", string.Empty);
            headers[i] = headers[i].Replace("(", string.Empty);
            headers[i] = headers[i].Replace(")", string.Empty);
        }

        string[] tmp;

        tmp = headers[1].Split(',');
        this.Position = new Vector3(float.Parse(tmp[0]), float.Parse(tmp[1]), float.Parse(tmp[2]));
        tmp = null;

        tmp = headers[2].Split(',');
        this.Rotation = new Quaternion(float.Parse(tmp[0]), float.Parse(tmp[1]), float.Parse(tmp[2]), float.Parse(tmp[3]));
        tmp = null;

        tmp = headers[3].Split(',');
        this.LocalPosition = new Vector3(float.Parse(tmp[0]), float.Parse(tmp[1]), float.Parse(tmp[2]));
        tmp = null;

        tmp = headers[4].Split(',');
        this.LocalRotation = new Quaternion(float.Parse(tmp[0]), float.Parse(tmp[1]), float.Parse(tmp[2]), float.Parse(tmp[3]));
        tmp = null;
    }

    /// <summary>
    /// Restores the local transform data (position and rotation) of the referenced game object, relative to parent.
    /// </summary>
    /// <param name="go">Go.</param>
	public void restoreLocalData(GameObject go)
	{
        // Applied relative to the object's current parent.
        go.transform.localPosition = LocalPosition;
        go.transform.localRotation = LocalRotation;
	}

    /// <summary>
    /// Restores the global (system world) transform data (position and rotation) of the referenced game object.
    /// </summary>
    /// <param name="go">Go.</param>
    public void restoreGlobalData(GameObject go)
    {
        // Sets the world position and rotation, whatever the parent is.
        go.transform.position = Position;
        go.transform.rotation = Rotation;
    }

    /// <summary>
    /// @Override: Builds a string-representation of it's data, in this format: [Name;(XPosGlobal,YPosGlobal,ZPosGlobal);(XRotationGlobal,YRotationGlobal,ZRotationGlobal,WRotationGlobal);(XPosLocal,YPosLocal,ZPosLocal);(XRotationLocal,YRotationLocal,ZRotationLocal,WRotationLocal)]
    /// </summary>
    /// <returns>The string</returns>
    public override string ToString()
    {
        // G9 keeps enough digits for floats to round-trip. All spaces are stripped, including any
        // in the name, so "My Snail" is read back as "MySnail".
        return string.Format("[{0};{1};{2};{3};{4}]", GameObjectName, Position.ToString("G9"), Rotation.ToString("G9"), LocalPosition.ToString("G9"), LocalRotation.ToString("G9")).Replace(" ",string.Empty);
    }
}
