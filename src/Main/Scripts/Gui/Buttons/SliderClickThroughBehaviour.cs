namespace AssemblyCSharp
{
	/// <summary>
	/// What a button does when a slider passes a click through to it (OnSliderMouseDown / OnSliderMouseUp).
	/// </summary>
	public enum SliderClickThroughBehaviour
	{
		/// <summary>Ignore the slider click (the default when nothing is set).</summary>
		None = 0,
		/// <summary>Run the button's own MouseDown / MouseUp handling.</summary>
		CallEventHandler = 1,
		/// <summary>Raise the clicking / clicked event directly.</summary>
		InvokeEvent = 2
	}
}
