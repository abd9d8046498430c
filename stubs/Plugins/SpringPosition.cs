// Stand-in for NGUI's SpringPosition (the add-on is not available here): the spring the sliders use to glide a transform back into place.
using System;
using UnityEngine;

/// <summary>
/// Springs a transform towards a target: each call moves it a frame's step closer (fast at first, then slowing),
/// and answers true once it is there. Setting doInterruptCurrentSpring stops the spring at the next call.
/// </summary>
[Serializable]
public class SpringPosition
{
	/// <summary>
	/// Whether the slider may use the spring at all.
	/// </summary>
	public bool enabled = true;

	/// <summary>
	/// How fast the spring pulls (NGUI's default strength).
	/// </summary>
	private const float Strength = 10f;

	/// <summary>
	/// Ask the spring under way to stop: the next call answers true without moving.
	/// </summary>
	[NonSerialized]
	public bool doInterruptCurrentSpring;

	/// <summary>
	/// True while a spring has started and not yet arrived.
	/// </summary>
	public bool isSpringInProgress { get; private set; }

	/// <summary>
	/// Moves the transform one step towards the target (world position when worldSpace, else local); true once it
	/// arrived (then it stands exactly on the target) or the spring was interrupted.
	/// </summary>
	public bool SpringToPosition(Transform target, Vector3 position, bool worldSpace)
	{
		if (doInterruptCurrentSpring)
		{
			doInterruptCurrentSpring = false;
			isSpringInProgress = false;
			return true;
		}
		Vector3 current = worldSpace ? target.position : target.localPosition;
		Vector3 next = Vector3.Lerp(current, position, 1f - (float)Math.Exp(-Strength * Time.deltaTime));
		bool arrived = (next - position).sqrMagnitude < 0.0001f;
		if (arrived)
		{
			next = position;
		}
		if (worldSpace)
		{
			target.position = next;
		}
		else
		{
			target.localPosition = next;
		}
		isSpringInProgress = !arrived;
		return arrived;
	}
}
