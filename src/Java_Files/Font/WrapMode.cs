/// <summary>
/// How a <see cref="TLabel"/> breaks its text into lines.
/// </summary>
public enum WrapMode
{
	/// <summary>
	/// No wrapping: one line per line of the text (the inspector's default).
	/// </summary>
	NONE = 0,

	/// <summary>
	/// Lines are kept within the label's wrap size (see <see cref="WrapUtility"/>).
	/// </summary>
	LENGTH = 1
}
