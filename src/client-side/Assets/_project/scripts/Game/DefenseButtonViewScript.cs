/*
 * Holds the default and pushed button scales; the pushed scale is 80% of the default.
 */
using AssemblyCSharp;
using UnityEngine;

public class DefenseButtonViewScript : MonoBehaviour
{
	public Vector3 DEFAULT_SCALE = new Vector3(0.356965f,0.356965f,0.356965f);
	public Vector3 PUSHED_SCALE = new Vector3(0.285572f,0.285572f,0.285572f);
}
