namespace AssemblyCSharp
{
	/// <summary>
	/// Visual and interactive state of a three-state or radio-group button.
	/// </summary>
	public enum ButtonState
	{
		/// <summary>Clickable, shown normally (the default).</summary>
		Enabled = 0,
		/// <summary>Not clickable, shown greyed.</summary>
		Disabled = 1,
		/// <summary>Pressed or selected.</summary>
		Clicked = 2,
		/// <summary>Not yet available to the player (a locked race card).</summary>
		Locked = 3
	}
}
