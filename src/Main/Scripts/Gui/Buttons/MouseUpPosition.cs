/*
 * Set by TouchHandler: INSIDE when released over the pressed object.
 */
namespace AssemblyCSharp
{
	public enum MouseUpPosition
	{
		OUTSIDE = 0,
		INSIDE = 1
	}
}
