namespace AssemblyCSharp
{
	/// <summary>
	/// Where a touch ended relative to the control that received it.
	/// </summary>
	public enum MouseUpPosition
	{
		/// <summary>Released outside the control: no click.</summary>
		OUTSIDE = 0,
		/// <summary>Released over the control: a click.</summary>
		INSIDE = 1
	}
}
