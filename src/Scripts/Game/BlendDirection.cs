/*
 * Two-way direction enum, FORWARD as 0 and BACKWARD as 1.
 */
namespace AssemblyCSharp
{
    public enum BlendDirection
    {
        FORWARD = 0,
        BACKWARD = 1
    }
}
