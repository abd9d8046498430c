/// <summary>
/// Snail part a menu, reward or loader works on. BODY..EXTENSION are the customize-menu tabs, in tab order (CharacterCreateMenu selects tab (int)partMode); the names are parsed from the tab buttons.
/// </summary>
public enum SelectedPartMode
{
	/// <summary>The body tab.</summary>
	BODY = 0,
	/// <summary>The shell tab.</summary>
	SHELL = 1,
	/// <summary>The adornment tab.</summary>
	ADORNMENT = 2,
	/// <summary>The extension tab.</summary>
	EXTENSION = 3,
	/// <summary>The head (the older character menu).</summary>
	HEAD = 4,
	/// <summary>A whole skin: body and shell of the same code.</summary>
	SKIN = 5,
	/// <summary>No part (an unknown reward part).</summary>
	NONE = 6
}
