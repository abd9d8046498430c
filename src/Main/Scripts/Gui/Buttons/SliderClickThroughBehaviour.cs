/*
 * Slider click-through options: None, CallEventHandler, InvokeEvent, numbered 0 to 2.
 */
namespace AssemblyCSharp
{
	public enum SliderClickThroughBehaviour
	{
		None = 0,
		CallEventHandler = 1,
		InvokeEvent = 2
	}
}
