/*
 * Only logs a debug message when the object is pressed and released.
 */
using UnityEngine;

public class ReplayButtonsHandling : MonoBehaviour {

    void OnMouseDown()
    {
        Debug.Log("lenyomtad a videót");
    }

    void OnMouseUp()
    {
        Debug.Log("felengetted a videót");
    }

}
