/*
 * Represents one map choice in the skirmish setup. It swaps its renderer's material between
 * selected, unselected and locked, and on mouse release writes its map id to the
 * MenuSkirmishRaceSetup on the RaceSettings object unless it is locked. Each release then raises
 * TutorialCicked or NotTutorialCicked, depending on IAmTutorial. setMyMaterial must run before
 * Select or DeSelect, because it fills the private selected and unselected materials.
 */
using UnityEngine;

public class mapSelect_button : MonoBehaviour 
{
    public int mapId;
    public bool locked;
    public Material lockedMaterial;
    private Material selectedMaterial;
    private Material unSelectedMaterial;
    public Material selectedTutorial;
    public Material unSelectedTutorial;
    public Material selectedField1;
    public Material unSelectedField1;
    private MenuSkirmishRaceSetup raceSetup;

    private bool iAmTutorial;
    public delegate void Clicked();
    public event Clicked TutorialCicked;
    public event Clicked NotTutorialCicked;

	// Use this for initialization
	void Start () 
    {
        // Sets a texture offset of 0.01 on the V axis for the four tutorial and field materials.
        this.selectedTutorial.mainTextureOffset = new Vector2(0f, .01f);
        this.unSelectedTutorial.mainTextureOffset = new Vector2(0f, .01f);

        this.selectedField1.mainTextureOffset = new Vector2(0f, .01f);
        this.unSelectedField1.mainTextureOffset = new Vector2(0f, .01f);

        this.raceSetup = GameObject.Find("RaceSettings").GetComponent<MenuSkirmishRaceSetup>();
	}

    public void mouseup()
    {
        if (!this.locked)
        {
            // Setting MapID makes the race setup refresh its map buttons, calling Select or
            // DeSelect on them.
            this.raceSetup.MapID = this.mapId;
        }

        // The events are raised even for a locked button; only the map id update is skipped.
        if (this.iAmTutorial)
        {
            if (this.TutorialCicked != null)
                this.TutorialCicked();
        }
        else
        {
            if (this.NotTutorialCicked != null)
                this.NotTutorialCicked();
        }
    }

    public void Select()
    {
        this.gameObject.renderer.material = this.selectedMaterial;
    }
    
    public void DeSelect()
    {
        this.gameObject.renderer.material = this.unSelectedMaterial;
    }

    public void SetLocked(bool locked)
    {
        this.locked = locked;
        this.gameObject.renderer.material = this.lockedMaterial;
    }

    public bool IAmTutorial
    {
        set
        {
            this.iAmTutorial = value;
        }
        get {
            return this.iAmTutorial;
        }
    }

    /// <summary>
    /// Id 0 takes the tutorial materials, 1 the first field's, and any other id the locked material
    /// for both states; CreateMapButtons passes the map index.
    /// </summary>
    public void setMyMaterial(int id)
    {
        switch (id)
        {
            case 0:
                this.selectedMaterial = this.selectedTutorial;
                this.unSelectedMaterial = this.unSelectedTutorial;
                break;
            case 1:
                this.selectedMaterial = this.selectedField1;
                this.unSelectedMaterial = this.unSelectedField1;
                break;
            default:
                this.selectedMaterial = this.lockedMaterial;
                this.unSelectedMaterial = this.lockedMaterial;
                break;
        }
    }
}
