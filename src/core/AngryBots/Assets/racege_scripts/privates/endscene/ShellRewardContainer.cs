/*
 * Remembers each child's scale at Awake. It can enlarge one child by popScale and can put every
 * remembered scale back.
 */
using UnityEngine;

public class ShellRewardContainer : MonoBehaviour
{
	public float popScale = 1.3f;

	private Vector3[] originalScales;

	void Awake()
	{
		originalScales = new Vector3[transform.childCount];
		for (int i = 0; i < transform.childCount; i++)
		{
			originalScales[i] = transform.GetChild(i).localScale;
		}
	}

	public void RestoreOriginalScales()
	{
		// A child added after Awake has no stored scale and is left as it is.
		for (int i = 0; i < originalScales.Length && i < transform.childCount; i++)
		{
			transform.GetChild(i).localScale = originalScales[i];
		}
	}

	public void PlayShellEffect(int index)
	{
		if (index >= 0 && index < originalScales.Length && index < transform.childCount)
		{
			transform.GetChild(index).localScale = originalScales[index] * popScale;
		}
	}
}
