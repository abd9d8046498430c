using UnityEngine;

/// <summary>
/// The end screen's row of star shells (its children, in order): a shell pops (grows) when its star is won, and all
/// go back to their original sizes when the end screen starts.
/// </summary>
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

	/// <summary>Puts every shell back to its original size.</summary>
	public void RestoreOriginalScales()
	{
		for (int i = 0; i < originalScales.Length && i < transform.childCount; i++)
		{
			transform.GetChild(i).localScale = originalScales[i];
		}
	}

	/// <summary>Pops the shell of star number index (0 = the first).</summary>
	public void PlayShellEffect(int index)
	{
		if (index >= 0 && index < originalScales.Length && index < transform.childCount)
		{
			transform.GetChild(index).localScale = originalScales[index] * popScale;
		}
	}
}
