/*
 * Makes a bare object per banana: model x and y map to world x and z times the skirmish scale,
 * height zero, sized by Size.
 */
using UnityEngine;

namespace AssemblyCSharp.Game
{
    public class ViewBananaGenerator
    {
        public void CreateBananasView(Banana banana)
        {
            GameObject view = new GameObject("BananaView");
            view.transform.position = new Vector3(banana.Position.x * ViewMapSkirmish.MyModelToWorldScale, 0, banana.Position.y * ViewMapSkirmish.MyModelToWorldScale);
            view.transform.localScale = Vector3.one * banana.Size;
        }
    }
}
