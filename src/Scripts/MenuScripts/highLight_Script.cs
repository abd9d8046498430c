/*
 * Shows one of three highlight backgrounds, which Start finds by the names highlight1 to
 * highlight3, according to the number set through HighlightBackground. Setting it first hides all
 * three and then enables the renderer for values 1, 2 or 3; any other value leaves all three
 * hidden. The setter needs Start to have run.
 */
using UnityEngine;

public class highLight_Script : MonoBehaviour {

    GameObject bckground1;
    GameObject bckground2;
    GameObject bckground3;

    /// <summary>
    /// Writing this public field directly does not refresh the renderers; only the property setter
    /// does.
    /// </summary>
    public int highlightBackground = 1;

    public int HighlightBackground
    {
        set
        {
            this.highlightBackground = value;
            this.updateHighlights();
        }
    }

	// Use this for initialization
	void Start () {
        this.bckground1 = GameObject.Find("highlight1");
        this.bckground2 = GameObject.Find("highlight2");
        this.bckground3 = GameObject.Find("highlight3");
	}
	
	// Update is called once per frame
	void Update () {

	}

    private void updateHighlights()
    {
        switch (this.highlightBackground)
        {
            case 1: 
                this.hideAllSelection();
                this.bckground1.renderer.enabled = true;
                break;
            case 2:
                this.hideAllSelection(); 
                this.bckground2.renderer.enabled = true; 
                break;
            case 3: 
                this.hideAllSelection();
                this.bckground3.renderer.enabled = true; 
                break;
            default: 
                this.hideAllSelection(); 
                break;
        }
    }

    private void hideAllSelection()
    {
        this.bckground1.renderer.enabled = false;
        this.bckground2.renderer.enabled = false;
        this.bckground3.renderer.enabled = false;
    }
}
