/*
 * Button states with fixed numbers: Enabled, Disabled, Clicked, Locked.
 */
namespace AssemblyCSharp
{
	public enum ButtonState
	{
		Enabled = 0,
		Disabled = 1,
		Clicked = 2,
		Locked = 3
	}
}
