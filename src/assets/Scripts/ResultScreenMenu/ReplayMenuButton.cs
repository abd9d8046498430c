/*
 * Tints the object's material black while pressed and blue once released.
 */
using UnityEngine;

public class ReplayMenuButton : MonoBehaviour {

    void OnMouseDown()
    {
        this.renderer.material.color = Color.black;
    }

    void OnMouseUp()
    {
        this.renderer.material.color = Color.blue;
    }

}
