/// <summary>
/// Text wrapping choices: NONE or LENGTH, numbered 0 and 1.
/// </summary>
public enum WrapMode
{
    NONE = 0,
    LENGTH = 1
}
