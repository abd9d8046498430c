/*
 * Component that only holds a public camera reference for other code to use.
 */
using UnityEngine;

public class BossCutScene : MonoBehaviour
{
	public Camera myCamera;
}
