/*
 * Extension, called on a Mathf value, returning a Vector2 of absolute components.
 */
using UnityEngine;

public static class MathfExtensions
{
	public static Vector2 Abs(this Mathf mathf, Vector2 value)
	{
		return new Vector2(Mathf.Abs(value.x), Mathf.Abs(value.y));
	}
}
