using UnityEngine;

namespace AssemblyCSharp.Game
{
	/// <summary>Puts the bananas that the BananaGenerator spawns on the screen.</summary>
	public class ViewBananaGenerator
	{
		/// <summary>A GameObject "BananaView" at the banana's position (x sideways, y along the track), as big as it.</summary>
		public void CreateBananasView(Banana banana)
		{
			GameObject view = new GameObject("BananaView");
			view.transform.position = new Vector3(banana.Position.x, 0, banana.Position.y * ViewMapSkirmish.MyModelToWorldScale);
			view.transform.localScale = Vector3.one * banana.Size;
		}
	}
}
