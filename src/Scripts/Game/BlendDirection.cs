namespace AssemblyCSharp
{
	/// <summary>
	/// Direction in which SetSnailPartsScript blends the snail material over time.
	/// </summary>
	public enum BlendDirection
	{
		/// <summary>The blend time grows: blending towards the target material.</summary>
		FORWARD = 0,
		/// <summary>The blend time shrinks: blending back to the original material.</summary>
		BACKWARD = 1
	}
}
