/*
 * Sizes and places a bar from a fixed anchor. Setting width rescales the object and moves its
 * centre half the scaled width right of anchorPoint.x and half the scaled height below
 * anchorPoint.z. Start applies the same layout using the width held so far.
 */
using UnityEngine;

public class ResizableObject : MonoBehaviour {
    private float _width;
    public float maxWidth = 0.9934f;
    public float height = 0.06f;
    public float maxHeight = 0.06f;
    public Vector3 anchorPoint = Vector3.zero;
    public float scaleToPositionRatio = 10f;

    void Start()
    {
        // Example: width 0.5 and ratio 10 give posX = anchor.x + 2.5, and height 0.06 gives posY =
        // anchor.z - 0.3.
        float posX = anchorPoint.x + (_width*scaleToPositionRatio) / 2;
        float posY = anchorPoint.z - (height * scaleToPositionRatio) / 2;
          
        transform.position = new Vector3(posX, anchorPoint.y, posY);
        var tempParent = transform.parent;
        // Detaching first makes localScale a world scale, and re-parenting keeps it, so the
        // parent's own scale does not change the bar's size.
        transform.parent = null;
        transform.localScale = new Vector3(_width, 1, height); 
        transform.parent = tempParent;
    }
    /// <summary>
    /// Provide a new width for the resizable bar.
    /// Your width value should be between zero and maxWidth
    /// </summary>
    public float width
    {
        set {
            _width = value;
            resize();
        }
    }
    private void resize()
    {
        float posX = anchorPoint.x + (_width * scaleToPositionRatio) / 2;
        float posY = anchorPoint.z - (height * scaleToPositionRatio) / 2;

        transform.position = new Vector3(posX,anchorPoint.y,posY);
        var tempParent = transform.parent;
        transform.parent = null;
        transform.localScale = new Vector3(_width,1,height);
        transform.parent = tempParent;
    }
}
