/*
 * Spins a snail preview by mouse drag. While the linked button is held, each frame's horizontal
 * mouse movement becomes the spin speed. After release that speed shrinks linearly toward zero, so
 * the preview coasts to a stop.
 */
using UnityEngine;
using AssemblyCSharp;

[RequireComponent(typeof(BoxCollider))]
public class TapRotate : MonoBehaviour
{

    #region Data

    private const float EPSILON = 0.05f;
    public GameObject snailPreview;
    public ThreeStateTextureButton myhandler;
    private bool isPressed = false;  //ki van-e nyomva az egér
    public float rotationSpeedModifier = 0.2f, mitigation = 0.2f;

    private float speed;
    private Vector3 previousMousePosition, currentMousePosition;

    #endregion

    #region UnityCallbacks

    void Update()
    {
        if (isPressed)
        {
            currentMousePosition = Input.mousePosition;
            // Speed is the pixel difference since the previous frame, so it is per frame; dragging
            // left gives a positive speed.
            speed = previousMousePosition.x - currentMousePosition.x;
            previousMousePosition = currentMousePosition;
        }
        else
        {
            if (speed > 0)
            {
                // Decay stops at zero so the sign never flips; speed 0.1 with mitigation 0.2 and
                // dt 1 ends at 0, not -0.1.
                speed -= mitigation * Time.deltaTime;
                if (speed < 0)
                {
                    speed = 0.0f;
                }
            }
            else if (speed < 0)
            {
                speed += mitigation * Time.deltaTime;
                if (speed > 0)
                {
                    speed = 0.0f;
                }
            }
        }

        if (Mathf.Abs(speed) > 0.0f)
        {
            snailPreview.transform.RotateAround(new Vector3(0.0f, 1.0f, 0.0f), speed * Time.deltaTime * rotationSpeedModifier);
        }
    }

    void Start()
    {
        myhandler.mouseDown += new BaseButtonHandler.mouseDownHandling(this.HandleMyhandlerhandlemouseDown);
        myhandler.mouseUp += new BaseButtonHandler.mouseUpHandling(this.HandleMyhandlerhandlemouseUp);
    }

    void HandleMyhandlerhandlemouseUp(TouchInfo t)
    {
        isPressed = false;
    }

    void HandleMyhandlerhandlemouseDown(TouchInfo t)
    {
        isPressed = true;
        // Seeding the previous position keeps the first held frame from reading a jump from a
        // stale position.
        previousMousePosition = Input.mousePosition;
    }

    #endregion

}
