using UnityEngine;

/// <summary>
/// Script for building a radio button group (select only one of multiple buttons!).
/// Simply attach script to parent of all radio buttons and manage radio buttons'
/// behaviour. Use local coordinates to position and group children!
/// This Script selects the button that is selected first in inspector.
/// For further toggle button settings see ToggleButtonBehaviour.
/// </summary>
public class RadioButtonGroupBehaviour : MonoBehaviour
{
    /**
     * The delegate for state change event.
     */
    public delegate void selectionChangedDelegate(RadioButtonGroupBehaviour rbgBehavior);
    /**
    * Fires when the selectd index changes.
    */
    public event selectionChangedDelegate SelectionChanged;

    /**
     * Buttons contained by the group.
     */
    public ToggleButtonBehaviour[] buttons;

    /**
     * Button switched on initially within group.
     */
    public ToggleButtonBehaviour defaultOnButton;

    /**
    * Currently selected toggle button's index.
    */
    private int selectedIndex = -1;

    /**
     * Gets or sets the selected item's index.
     * setter will invoke SelectionChanged even with the same index.
     */
    public int SelectedIndex
    {
        get
        {
            return this.selectedIndex;
        }

        set
        {
            // -1 means nothing selected. Other out-of-range values are ignored with no event; with
            // 3 buttons, -1 through 2 are accepted.
            if (value >= -1 && value < buttons.Length)
            {
                selectedIndex = value;
                setSelectedButton();
				// This fires even when the index did not change.
				if( null != SelectionChanged )
				{
                	SelectionChanged(this);	
				}
            }
        }
    }

    void Start()
    {
        initialize();
    }

    public void initialize()
    {

        // Null entries are skipped but keep their slot, so indices match the inspector array.
        for (int i = 0; i < buttons.Length; i++)
        {
			if( null == buttons[i] )
			{
				continue;
			}

            buttons[i].SwitchOff();
            // removeButtonEventSubscriptions removes this subscription; each call here adds one.
            buttons[i].clicked += new ToggleButtonBehaviour.Clicked(ButtonClicked);

            if (defaultOnButton != null)
            {
                if (defaultOnButton == buttons[i])
                {
                    buttons[i].SwitchOn();
                    // selectedIndex is set directly, so initialize never fires SelectionChanged.
                    selectedIndex = i;
                }
            }
        }

        // If defaultOnButton is not in the array, selectedIndex keeps its prior value, which is -1
        // on the first run.
        if (selectedIndex != -1)
        {
            buttons[selectedIndex].SwitchOn();
        }
    }

    public void removeButtonEventSubscriptions()
    {
        foreach (ToggleButtonBehaviour btn in buttons)
        {
            if (null != btn)
            {
                btn.clicked -= ButtonClicked;
            }
        }
    }

    /// <summary>
    /// Switches on the selected button and all others off.
    /// </summary>
    void setSelectedButton()
    {
        foreach (ToggleButtonBehaviour button in buttons)
        {
            if (null != button) { button.SwitchOff(); }
        }
        // -1 leaves every button off.
        if (selectedIndex != -1 && null != buttons[selectedIndex])
        {
            buttons[selectedIndex].SwitchOn();
        }
    }

    /// <summary>
    /// Handler for buttons' click events.
    /// </summary>
    /// <param name='button'>
    /// Button invoking the event.
    /// </param>
    void ButtonClicked(ToggleButtonBehaviour button)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (null != buttons[i]) { buttons[i].SwitchOff(); }
            // A click on the selected button may have toggled it off already; it is switched back
            // on here. A button not in the array leaves all off with no event.
            if (button == buttons[i])
            {
                button.SwitchOn();
                // The setter switches everything off again, switches this one on and fires
                // SelectionChanged.
                this.SelectedIndex = i;
            }
        }
    }

    /**
     * Inactivates every button in group and disables button clicking.
     * Buttons stay clickable in code.
     */
    public void Inactive()
    {
        foreach (ToggleButtonBehaviour btn in buttons)
        {
            if (null != btn) { btn.Inactivate(); }
        }
    }

	/**
     * Activates every button in group and enables button clicking.
     */
	public void Active()
	{
		foreach (ToggleButtonBehaviour btn in buttons)
        {
            if (null != btn) { btn.Activate(); }
        }
	}
}
