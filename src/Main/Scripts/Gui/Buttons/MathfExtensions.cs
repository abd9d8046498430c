using UnityEngine;

/// <summary>
/// Vector helpers beside Mathf.
/// </summary>
public static class MathfExtensions
{
	/// <summary>
	/// The vector with both components made non-negative.
	/// </summary>
	public static Vector2 Abs(this Mathf mathf, Vector2 value)
	{
		return new Vector2(Mathf.Abs(value.x), Mathf.Abs(value.y));
	}
}
