/*
 * Turns the clicked object blue on press and, on release, loads scene 5 for the back button or
 * scene 1 for the new button.
 */
using UnityEngine;

public class CaracterSheetMenu : MonoBehaviour, GeneralInputInterface
{

    public bool isBackButton;
    public bool isNewButton;
    
    public void mousedown()
    {
        if (isBackButton == true)
        {
            renderer.material.color = Color.blue;
        }
        if (isNewButton == true)
        {
            renderer.material.color = Color.blue;
        }
    }

    public void mouseup()
    {
        if (isBackButton == true)
        {
            Application.LoadLevel(5);

        }
        if (isNewButton == true)
        {
            Application.LoadLevel(1);
        }
    }

    /// <summary>
    /// Unity's mouse callbacks forward to the interface methods, so Unity input and
    /// GeneralInputInterface callers run the same press and release logic.
    /// </summary>
    void OnMouseDown()
    {
        mousedown();
    }

    void OnMouseUp()
    {
        mouseup();
    }
}
