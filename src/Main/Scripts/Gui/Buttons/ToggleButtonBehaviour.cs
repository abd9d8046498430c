using UnityEngine;

/// <summary>
/// Behaviour for all toggle buttons. 
/// Gameobjects on and off are the child visuals of the parent GameObject
/// rendering only on or off base on the current Switch value.
/// </summary>
public class ToggleButtonBehaviour : MonoBehaviour
{
    /// <summary>
    /// Fired when the button toggles.
    /// </summary>
    public delegate void Switched(bool state, ToggleButtonBehaviour button);

    /// <summary>
    /// Fired when the button is clicked.
    /// </summary>
    public delegate void Clicked(ToggleButtonBehaviour button);

    //eg. soundOn soundOff
    public GameObject on;			//child visual when switched on
    public GameObject off;			//child visual when switched off
    public GameObject inactive;		//child visual when button inactive
    public bool overlayEnabled;     //shows the overlay button when switched on
    public GameObject overlay;              //overlayer button when on

    public bool specialToggleMode; //special toggle behaviour: starting in state on - on->off->on etc.
    public int dbg_id;

    /// <summary>
    /// The state starts true, but no visuals are applied until Switch runs.
    /// </summary>
    private bool state = true;

    //Allows missions to control when the button can be toggled by interaction.
    public bool userToggleEnabled = true;

    //Give missions control over whether the button state images are turned on when toggled.
    public bool toggleBehaviourEnabled = true;

    //Fires when toggle state changes
    public event Switched switched;

    //Fires when clicked, after the toggle happens.
    public event Clicked clicked;

    /// <summary>
    /// Gets the current toggle state.
    /// </summary>
    public bool State
    {
        get
        {
            return state;
        }
    }

    /// <summary>
    /// Gets or sets whether the overlay image enable setting.
    /// </summary>
    public bool OverlayEnabled {
        get { return overlayEnabled; }

        //dynamic toggling of overlay
        set {
            overlayEnabled = value;
            handleOverlay();
        }
    }

    private void Awake()
    {
        // This numbers instances in Awake order from 0 through a static counter this class never
        // resets.
        dbg_id = dbg_sequence;//primitve id logger for debug purpose then
        dbg_sequence++;
    }

    void Start()
    {
        //check toggle mode and hide visual on object if needed for special behaviour of buttons with child visuals on/off
        if (specialToggleMode) {
            // In this mode Switch never touches on, so it stays hidden apart from Activate and
            // Inactivate.
            SetVisible(on, false);
        }
    }

    /// <summary>
    /// Internal Toggle method.
    /// </summary>
    void Toggle()
    {
        Switch(!state);

        //fire switched event
        if (null != switched) {
           // switched fires only for toggles made through mouseup, never for SwitchOn or
           // SwitchOff.
           switched(state, this);
        }
    }

    /// <summary>
    /// Switches the button on.
    /// </summary>
    public void SwitchOn()
    {
        Switch(true);
    }

    public void SwitchOff()
    {
        Switch(false);
    }

    /// <summary>
    /// With toggleBehaviourEnabled false only the state changes; the overlay is still refreshed.
    /// </summary>
    private void Switch(bool b)
    {
        state = b;
        if (toggleBehaviourEnabled)
        {
            if (!specialToggleMode)
            {
                SetVisible(on, b);
                SetVisible(off, !b);
            }
            else {
                //toggling with default visible ON start logic
                SetVisible(off, !b);
            }
        }
        handleOverlay();
    }

    //Setter for recursive setting visibility of object and its sub children
    //state if this visuals are visible or invisible
    //o is the gameObject containing sub children
    private void SetVisible(GameObject o,bool b) {
        // This includes o itself and skips inactive children; a null o throws.
        Component[] sub = o.GetComponentsInChildren<Component>();
        for (int i = 0; i < sub.Length; i++)
        {
            if (sub[i].renderer != null)
                sub[i].renderer.enabled = b;
        }
    }

    /// <summary>
    /// Public clicked method fires Toggle() if user toggling is enabled
    /// and invokes clicked event.
    /// </summary>
    public void mouseup()
    {
        // clicked fires even when user toggling is off, with the state unchanged.
        if (userToggleEnabled)
        {
            Toggle();
        }
        if (null != clicked)
        {
            clicked(this);
        }
    }

    /// <summary>
    /// Mouse down handler, does nothing.
    /// </summary>
    public void mousedown() { }

    /// <summary>
    /// Unity sends this only when the object has a collider.
    /// </summary>
    private void OnMouseUp()
    {
        mouseup();
    }

    private void OnMouseDown()
    {
        mousedown();
    }

    /**
     * Turns user clicking off for this button.
     */
    public void Inactivate()
    {
        userToggleEnabled = false;
        // This sets on's active flag regardless of state, and on or inactive must be assigned.
        on.active = false;
        inactive.active = true;
    }

    /**
     * Turns user clicking back on for this button.
     */
    public void Activate()
    {
        userToggleEnabled = true;
        on.active = true;
        inactive.active = false;
    }

    //invisble overlay toggling on/off
    private void handleOverlay()
    {
        if (overlay == null)
        {
            return;
        }
        // The overlay follows overlayEnabled alone; the toggle state is not consulted.
        overlay.SetActiveRecursively(overlayEnabled);
    }

    private static int dbg_sequence = 0;
}
