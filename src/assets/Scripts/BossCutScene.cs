using UnityEngine;

/// <summary>The boss intro prefab's script (Prefabs/BossCutScenes/miniboss*): the camera the cut scene is seen through.</summary>
public class BossCutScene : MonoBehaviour
{
	public Camera myCamera;
}
