namespace AssemblyCSharp.DBObj
{
	/// <summary>
	/// Kind of snail part whose unlocks SkinsDB stores.
	/// </summary>
	public enum SnailPartType
	{
		/// <summary>The body (head).</summary>
		BODY = 0,
		/// <summary>The shell.</summary>
		SHELL = 1,
		/// <summary>The head adornment.</summary>
		ADORNMENT = 2,
		/// <summary>The booster extension.</summary>
		EXTENSION = 3
	}
}
