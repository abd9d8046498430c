/*
 * Makes a list of radio buttons behave as one group, with the selected index in the Clicked state
 * and the others Enabled. It listens to each button's clicked event, moves the selection to the
 * tapped button, redraws every button and then raises OneOfMyButtonsClicked. Initialize and
 * Refresh redraw from an index, and the subscribe methods swap the list while keeping one handler
 * per button.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class RadioButtonGroupContainer : MonoBehaviour
{
    public List<BaseRadioButtonGroup> myRadioButtons = new List<BaseRadioButtonGroup>();

    private int selectedItem = 0;
    public int SelectedItemIndex
    {
        get { return selectedItem; }
        // Setting the index does not redraw; call Refresh afterwards.
        set { selectedItem = value; }
    }

    public BaseRadioButtonGroup SelectedButton
    {
        get
        {
            // Throws when the index is outside the list, including on an empty list.
            return myRadioButtons[SelectedItemIndex];
        }
    }
    
    public delegate void Clicked(BaseRadioButtonGroup button);
    
    public event Clicked OneOfMyButtonsClicked;
    
    void Start()
    {
        foreach (BaseRadioButtonGroup but in myRadioButtons)
        {
            but.clicked += new BaseRadioButtonGroup.Clicked(HandleButclicked);
        }
    }

    void HandleButclicked (BaseRadioButtonGroup button)
    {
        // Buttons are matched by reference; a button not in the list sets all to Enabled, keeps
        // the old index and still raises the event.
        int index = 0;
        foreach (BaseRadioButtonGroup but in myRadioButtons)
        {
            if (but == button)
            {
                but.ButtonState = ButtonState.Clicked;
                selectedItem = index;
            }
            else
            {
                but.ButtonState = ButtonState.Enabled;
            }
            index++;
            but.SetActiveImage();
        }

        if (OneOfMyButtonsClicked != null)
            OneOfMyButtonsClicked(button);
    }

    /// <summary>
    /// A startElement outside the list leaves every button Enabled but is still stored as the
    /// selection.
    /// </summary>
    public void Initialize (int startElement = 0)
    {
        int index = 0;
        selectedItem = startElement;
        foreach (BaseRadioButtonGroup but in myRadioButtons)
        {
            if (index == startElement)
            {
                but.ButtonState = ButtonState.Clicked;
            }
            else
            {
                but.ButtonState = ButtonState.Enabled;
            }
            but.SetActiveImage();
            index++;
        }
    }

    public void subscribePluss(BaseRadioButtonGroup radioButton)
    {
        // Appends without checking, so adding one button twice lists it twice, though the -= then
        // += keeps one handler.
        myRadioButtons.Add(radioButton);
        radioButton.clicked -= new BaseRadioButtonGroup.Clicked(HandleButclicked);

        radioButton.clicked += new BaseRadioButtonGroup.Clicked(HandleButclicked);


    }

	public void subscribeNew(List<BaseRadioButtonGroup> radioButtons)
    {


        // Old buttons are detached before clearing so they stop changing this group's selection.
        foreach (BaseRadioButtonGroup but in myRadioButtons)
        {
            but.clicked -= new BaseRadioButtonGroup.Clicked(HandleButclicked);
        }

        myRadioButtons.Clear();

        foreach (var item in radioButtons)
        {
            myRadioButtons.Add(item);
            item.clicked -= new BaseRadioButtonGroup.Clicked(HandleButclicked);
            item.clicked += new BaseRadioButtonGroup.Clicked(HandleButclicked);
        }

	}

	public void deleteMyRadioButtonsList()
	{
		if(myRadioButtons!=null)
		{
	        foreach (BaseRadioButtonGroup but in myRadioButtons)
	        {
	            but.clicked -= new BaseRadioButtonGroup.Clicked(HandleButclicked);
	        }

	        myRadioButtons.Clear();
		}
	}

    public void Refresh()
    {
        int index = 0;

        foreach (BaseRadioButtonGroup but in myRadioButtons)
        {
            if (index == selectedItem)
            {
                but.ButtonState = ButtonState.Clicked;
            }
            else
            {
                but.ButtonState = ButtonState.Enabled;
            }

            but.SetActiveImage();
            index++;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
