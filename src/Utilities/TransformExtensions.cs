using System.Collections;
using UnityEngine;

/// <summary>
/// Transform helpers: a search through all descendants, a reset to the parent's origin and a timed scaling.
/// </summary>
public static class TransformExtensions
{
	/// <summary>
	/// The first descendant (depth first, the transform itself included) with that name, or null.
	/// </summary>
	public static Transform FindRecursively(this Transform transform, string name)
	{
		if (transform.name == name)
		{
			return transform;
		}
		foreach (Transform child in transform)
		{
			Transform found = child.FindRecursively(name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Puts the transform at the origin with no rotation and unit scale: of the world when worldSpace, else of its parent.
	/// </summary>
	public static void resetToOrigin(this Transform transform, bool worldSpace)
	{
		if (worldSpace)
		{
			transform.position = Vector3.zero;
			transform.rotation = Quaternion.identity;
		}
		else
		{
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
		}
		transform.localScale = Vector3.one;
	}

	/// <summary>
	/// A coroutine that scales the transform evenly from its present local scale to the target over the given time.
	/// </summary>
	public static IEnumerator ScaleOverTime(this Transform transform, Vector3 targetScale, float time)
	{
		Vector3 startScale = transform.localScale;
		float elapsed = 0f;
		while (elapsed < time)
		{
			yield return null;
			if (transform == null)
			{
				yield break;
			}
			elapsed += Time.deltaTime;
			transform.localScale = Vector3.Lerp(startScale, targetScale, Mathf.Clamp01(elapsed / time));
		}
		transform.localScale = targetScale;
	}
}
