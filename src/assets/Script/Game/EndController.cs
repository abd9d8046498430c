/*
 * Shows the end-of-race win and loss displays and keeps them in step with the GUI. Awake
 * subscribes the handlers to the GUIInterface on the same object. endGame activates one child per
 * player. Pause and continue freeze or resume those children's animations and particles. exit
 * unsubscribes the handlers and destroys the object.
 */
using UnityEngine;

public class EndController : MonoBehaviour
{
    private GUIInterface myInterface;
    
    /// <summary>
    /// Set only by endGame and null until then.
    /// </summary>
    GameObject P1, P2;

    void Awake()
    {
        myInterface = gameObject.GetComponent<GUIInterface>();
        myInterface.myPauseGame += new GUIInterface.PauseGame(pauseGame);
        myInterface.myContinueGame += new GUIInterface.ContinueGame(continueGame);
        myInterface.myEndGame += new GUIInterface.EndGame(endGame);
        myInterface.myExit += new GUIInterface.Exit(exit);
        myInterface.mySetEndGameData+=new GUIInterface.SetEndGameData(setMyPosition);
    }

	void Update () {

	}

    public void setMyPosition(Vector3 pos)
    {
        gameObject.transform.position = pos;

    }
    public void endGame()
    {
        #region model
        // If the owner is in first place, P1 shows p1_lost and P2 shows p2_win; in any other
        // position, P1 shows p1_win and P2 shows p2_lost.
        bool ownerAtPositionOne = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.GetRacePosition() == 1;
        P1 = transform.FindChild(!ownerAtPositionOne ? "p1_win" : "p1_lost").gameObject;
        P2 = transform.FindChild(ownerAtPositionOne ? "p2_win" : "p2_lost").gameObject;

        P1.SetActive(true);
        P2.SetActive(true);

        #endregion
    }

    public void pauseGame()
    {
        #region model
        // The null checks make pausing before endGame do nothing.
        if (P1 != null)
        {
            foreach (AnimationState anim in P1.animation)
            {
                anim.enabled = false;
            }

            P1.particleSystem.Pause();
        }

        if (P2 != null)
        {
            foreach (AnimationState anim in P2.animation)
            {
                anim.enabled = false;
            }

            P2.particleSystem.Pause();
        }
        #endregion
    }

    public void continueGame()
    {
        #region model
        if (P1 != null)
        {
            foreach (AnimationState anim in P1.animation)
            {
                anim.enabled = true;
            }

            P1.particleSystem.Play();
        }

        if (P2 != null)
        {
            foreach (AnimationState anim in P2.animation)
            {
                anim.enabled = true;
            }

            P2.particleSystem.Play();
        }
        #endregion
    }

    /// <summary>
    /// Removal works because delegates with the same method and target compare equal; it runs
    /// before Destroy so the interface stops calling this component.
    /// </summary>
    public void exit()
    {
        #region Unsubscribe Event
        myInterface.myPauseGame -= new GUIInterface.PauseGame(pauseGame);
        myInterface.myContinueGame -= new GUIInterface.ContinueGame(continueGame);
        myInterface.myEndGame -= new GUIInterface.EndGame(endGame);
        myInterface.myExit -= new GUIInterface.Exit(exit);
        myInterface.mySetEndGameData -= new GUIInterface.SetEndGameData(setMyPosition);
        myInterface.mySetEndGameData -= new GUIInterface.SetEndGameData(setMyPosition);
        #endregion

        Destroy(gameObject);
    }
}
