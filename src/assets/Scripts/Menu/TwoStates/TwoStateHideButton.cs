/*
 * Shows or hides the button's renderer depending on its clicked flag and the chosen
 * HideButtonBehaviour, rather than swapping images.
 */
using UnityEngine;

public class TwoStateHideButton : BaseTwoStateButton
{
    public enum HideButtonBehaviour
    {
        ShowWhenClicked,
        HideWhenClicked
    };

    public HideButtonBehaviour hideBehaviour;

    private Texture activeImage
    {
        get { return GetComponent<MeshRenderer>().material.mainTexture; }
        set { GetComponent<MeshRenderer>().material.mainTexture = value; }
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
        // A missing collider is only logged; the button is still set up.
        if (GetComponent<Collider>() == null)
        {
            Debug.LogError(string.Format("The button '{0}' doesn't have a collider attached", gameObject.name));
        }
    }

    protected override void Reset()
    {
        base.Reset();
        SetActiveImage();
    }

    override protected void SetActiveImage()
    {
        // ShowWhenClicked draws the button only while isClicked is true, and HideWhenClicked only
        // while it is false. Only rendering changes; the collider stays as it is.
        switch (hideBehaviour)
        {
            case HideButtonBehaviour.ShowWhenClicked:
                if (isClicked)
                {
                    renderer.enabled = true;
                }
                else
                {
                    renderer.enabled = false;
                }
                break;
            case HideButtonBehaviour.HideWhenClicked:
                if (isClicked)
                {
                    renderer.enabled = false;
                }
                else
                {
                    renderer.enabled = true;
                }
                break;
        }
    }
}
