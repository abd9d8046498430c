/*
 * On click, records the current scene on MenuPlayer, clears its recent achievements, then loads
 * redirectToScene.
 */
using UnityEngine;

public class StartRaceHandling : MonoBehaviour
{
    public int redirectToScene;

	void OnMouseUp ()
	{
        this.mouseup();
	}
    public void mouseup()
    {
        GameObject gObje = GameObject.Find("MenuPlayer");
        MenuPlayer mPlay = gObje.GetComponent<MenuPlayer>() as MenuPlayer;

        // Read before LoadLevel, while loadedLevel still names this scene.
        mPlay.PreviousScreen = Application.loadedLevel;
        mPlay.Achievements.RecentlyCompletedAchievements.Clear();

        Application.LoadLevel(this.redirectToScene);
    }
}
