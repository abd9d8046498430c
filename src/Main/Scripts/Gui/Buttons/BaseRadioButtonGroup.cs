using System;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// A button base that plays click audio, shows Clicked on press and hands press and release to
/// OnButtonDown and OnButtonUp overrides.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class BaseRadioButtonGroup : BaseButtonHandler
{
	private AudioClipRepository AudioRepo
	{
		get { return AudioClipRepository.getInstance(); }
	}
	
	// Printing debug messages about this button triggering mouse down or mouse up.
	public bool debugMode = false;
	
	public string name;

	public delegate void Clicking(BaseRadioButtonGroup button);
	/// <summary>
	/// Occurs when clicking.
	/// </summary>
	public event Clicking clicking;
	public delegate void Clicked(BaseRadioButtonGroup button);
	/// <summary>
	/// Occurs when clicked.
	/// </summary>
	public event Clicked clicked;
	
	public ButtonState ButtonState
	{
		get { return buttonState; }
		set { SetButtonState(value); }
	}
	[SerializeField]
	ButtonState buttonState;
	
	// When false no mouse events for this button should occur. Used where button is labeled only.
	public bool clickable = true;
	
	// Play audio when clicked? Default true.
	public bool playAudioWhenClicked = true;

	// Assigns the correct texture as visual feedback before first mouseDown event.
	void Awake()
	{
		SetActiveImage();
	}

	// Start() is implicitly called by Unity.
	protected new void Start()
	{
		base.Start();
		
		mouseDown += MouseDown;
		mouseUp += MouseUp;
		
		// Default setup.
		SetActiveImage();
		// This applies the serialized state: Enabled re-subscribes and enables the collider, and
		// Disabled removes the handlers added just above.
		SetButtonState(ButtonState);
	}
	
	protected virtual void Reset()
	{
		buttonState = ButtonState.Enabled;
		SetActiveImage();
	}

	// This method is overrided in mission scripts to assign the correct texture as visual feedback after each MouseDown event.
	public virtual void SetActiveImage()
	{
	}
	
	protected void EnableButton()
	{
		if (clickable)
		{
			buttonState = ButtonState.Enabled;
		}
		mouseDown -= MouseDown;
		mouseUp -= MouseUp;
		
		// Need this to guarantee never being subscribed twice.
		mouseDown += MouseDown;
		mouseUp += MouseUp;			
		
		if (collider != null)
		{
			collider.enabled = true;
		}
	}
	
	protected void DisableButton()
	{
		buttonState = ButtonState.Disabled;
		if (collider != null)
		{
			collider.enabled = false;
		}
		
		mouseDown -= MouseDown;
		mouseUp -= MouseUp;
	}
	
	/// <summary>
	/// Clicked matches neither case, so the handlers and collider are left as they are and only the
	/// field and image change.
	/// </summary>
	void SetButtonState(ButtonState state)
	{
		switch(state)
		{
		case ButtonState.Enabled:
			EnableButton();
			break;
		case ButtonState.Disabled:
			DisableButton();
			break;
		}
		buttonState = state;
		SetActiveImage();
	}
	/// <summary>
	/// Callback delegation when button is pressed.
	/// </summary>
	/// <param name="touch">Touch.</param>
	void MouseDown(TouchInfo touch)
	{
		if( debugMode == true )
		{
			Debug.Log (String.Format("MouseDown called on button: \'{0}\'.",gameObject.name));	
		}
		
		if( clickable == false )
		{
			return;
		}
		
		// The bool conversion skips audio when the repository instance converts to false.
		if (((bool)AudioRepo) && (playAudioWhenClicked))
		{
			AudioRepo.playAudioSource(AudioRepo.menu_buttonClick,false,AudioType.EFFECTS);
		}
		
		// The state is set before clicking fires, so handlers see Clicked.
		buttonState = ButtonState.Clicked;
		SetActiveImage();	
		
		if(clicking != null)
		{
			clicking(this);
		}
		
		OnButtonDown();
	}

	/// <summary>
	/// Callback delegation when button was release.
	/// </summary>
	/// <param name="touch">Touch.</param>
	void MouseUp (TouchInfo touch)
	{
		if( debugMode == true )
		{
			Debug.Log (string.Format("MouseUp called on button: \'{0}\'.",gameObject.name));	
		}
		if( clickable == false )
		{
			return;
		}
		
		// A release inside fires clicked but leaves the state at Clicked, so the button stays
		// shown as selected.
		if(touch.touchUpRelativePosition == MouseUpPosition.INSIDE)
		{
			if(clicked != null)
			{
				clicked(this);
			}	
			OnButtonUp();
		}
		else
		{
            // A release outside reverts to Enabled without firing clicked or OnButtonUp.
            buttonState = ButtonState.Enabled;
			SetActiveImage();	
		}
	}
	
	// Callbacks to be override by child classes when needed.
	protected virtual void OnButtonDown()
	{	
	}
	
	protected virtual void OnButtonUp()
	{	
	}
}
