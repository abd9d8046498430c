/// <summary>
/// Contract for an object that reacts to a mouse press and release.
/// </summary>
public interface GeneralInputInterface
{
	void mousedown();

	void mouseup();
}
