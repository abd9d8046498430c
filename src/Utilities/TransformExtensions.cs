/*
 * Extension methods on Transform: a depth-first name search, a reset of position, rotation and
 * scale, and a coroutine that moves the local scale to a target over a given time.
 */
using System.Collections;
using UnityEngine;

public static class TransformExtensions
{
	public static Transform FindRecursively(this Transform transform, string name)
	{
		// The transform itself is tested before its children, so a matching root returns the root.
		// Otherwise the first match in depth-first child order wins.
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
		// Scale is reset in local space in both branches.
		transform.localScale = Vector3.one;
	}

	public static IEnumerator ScaleOverTime(this Transform transform, Vector3 targetScale, float time)
	{
		Vector3 startScale = transform.localScale;
		float elapsed = 0f;
		// With a time of zero or less the loop is skipped and the scale jumps straight to the
		// target.
		while (elapsed < time)
		{
			yield return null;
			// Unity's null check turns true once the transform is destroyed, so the coroutine ends
			// quietly instead of touching a dead object.
			if (transform == null)
			{
				yield break;
			}
			elapsed += Time.deltaTime;
			// Clamping keeps the last frame from overshooting. Example: with time 1 and elapsed
			// 1.02, the factor stays at 1.
			transform.localScale = Vector3.Lerp(startScale, targetScale, Mathf.Clamp01(elapsed / time));
		}
		transform.localScale = targetScale;
	}
}
