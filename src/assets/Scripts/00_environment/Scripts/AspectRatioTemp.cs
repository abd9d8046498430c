/*
 * Each frame fits the camera's viewport to the Width:Height aspect and letterboxes or pillarboxes
 * the rest.
 */
using UnityEngine;

public class AspectRatioTemp : MonoBehaviour {
    public float Width = 2;
    public float Height = 3;


    void Update() {
        fixAspect();
    }

    void fixAspect() {
        float wantedAspectRatio = Width / Height;
        float windowRatio = (1.0f * Screen.width) / (1.0f * Screen.height);
        float ratio = windowRatio / wantedAspectRatio;
        Camera cam = GetComponent<Camera>();
        if (ratio < 1.0) {
            Rect newRec = cam.rect;
            newRec.width = 1.0f;
            newRec.height = ratio;

            newRec.x = 0;
            newRec.y = (1.0f - ratio) / 2;

            cam.rect = newRec;
        } else {
            // For a 2:3 target on 1920x1080 the ratio is about 2.67, so the viewport is 0.375 wide
            // and starts at x 0.3125, centred.
            float scaleHeight = 1.0f / ratio;

            Rect newRec = cam.rect;
            newRec.width = scaleHeight;
            newRec.height = 1.0f;

            newRec.x = (1 - scaleHeight) / 2;
            newRec.y = 0;

            cam.rect = newRec;
        }
    }
}
