// BODY..EXTENSION in the customize menu's tab order (CharacterCreateMenu selects tab (int)partMode)
public enum SelectedPartMode
{
	BODY = 0,
	SHELL = 1,
	ADORNMENT = 2,
	EXTENSION = 3,
	HEAD = 4,
	SKIN = 5,
	NONE = 6
}
