namespace AssemblyCSharp.Debug
{
	/// <summary>
	/// How grave a console or log-file line is; NONE writes the line without a tag.
	/// </summary>
	public enum Severity
	{
		NONE,
		DEBUG,
		WARNING,
		ERROR
	}
}
