/// <summary>
/// The older input contract: a control that is told of a press and a release by name ("mousedown", "mouseup"
/// messages, e.g. passed on by a slider from the object under the finger).
/// </summary>
public interface GeneralInputInterface
{
	/// <summary>
	/// A press on the control.
	/// </summary>
	void mousedown();

	/// <summary>
	/// The release of that press.
	/// </summary>
	void mouseup();
}
