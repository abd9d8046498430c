using UnityEngine;

/// <summary>
/// One row of the snail list (prefab "Prefabs/CaracterSheetMenuSnail"): the objects whose TextMesh shows the snail's
/// name, level and experience.
/// </summary>
public class PlayerPrefabContainer : MonoBehaviour
{
	public GameObject caracterNameValue;
	public GameObject caracterLevelValue;
	public GameObject caracterXPValue;
}
