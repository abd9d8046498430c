/*
 * Component that only holds three public GameObject references for other code to read.
 */
using UnityEngine;

public class PlayerPrefabContainer : MonoBehaviour
{
    public GameObject caracterNameValue;
    public GameObject caracterLevelValue;
    public GameObject caracterXPValue;
}
