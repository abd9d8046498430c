/*
 * Two business models, Freemium as 0 and Premium as 1.
 */
namespace AssemblyCSharp
{
	public enum EBusinessModel
	{
		Freemium = 0,
		Premium = 1
	}
}
