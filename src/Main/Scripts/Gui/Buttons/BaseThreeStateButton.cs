using UnityEngine;
using AssemblyCSharp;
using System;

[RequireComponent(typeof(MeshFilter))]
public class BaseThreeStateButton : BaseButtonHandler
{
	private AudioClipRepository AudioRepo
	{
		get { return AudioClipRepository.getInstance(); }
	}
	
	// Printing debug messages about this button triggering mouse down or mouse up.
	public bool debugMode = false;
	
	public string tagInfo;
	
	public ButtonMessages buttonMessages = new ButtonMessages();

	public delegate void Clicking(BaseThreeStateButton button);
	/// <summary>
	/// Occurs when clicking.
	/// </summary>
	public event Clicking clicking;
	public delegate void Clicked(BaseThreeStateButton button);
	/// <summary>
	/// Occurs when clicked.
	/// </summary>
	public event Clicked clicked;
	public delegate void ClickCanceled(BaseThreeStateButton button);
	/// <summary>
	/// Occurs when clicked is canceled.
	/// </summary>
	public event ClickCanceled clickCanceled;
	public delegate void DoubleClicked(BaseThreeStateButton button);
	/// <summary>
	/// Occurs when double-clicked.
	/// </summary>
	public event DoubleClicked doubleClicked;
	
	public ButtonState ButtonState
	{
		get { return buttonState; }
		set { SetButtonState(value); }
	}
	[SerializeField]
	ButtonState buttonState;
	
	/// <summary>
	/// Variables for interacting with sliders.
	/// </summary>
	public SliderClickThroughBehaviour sliderMouseDownBehaviour;
	public SliderClickThroughBehaviour sliderMouseUpBehaviour;
	
	/// <summary>
	/// Variables for tracking double click behaviour.
	/// </summary>
	/// <summary>
	/// Offset of mouse position due to 1 frame "lag".
	/// </summary>
	public Vector2 doubleClickPositionOffset;
	public bool enableDoubleClick = false;
	private float lastClickTime = 0f;
	private Vector2 lastClickPosition = new Vector2(0,0);
	
	// When false no mouse events for this button should occur. Used where button is labeled only.
	public bool clickable = true;
	
	// Play audio when clicked? Default true.
	public bool playAudioWhenClicked = true;
	
	// Max time in seconds for a double click to occur. Default value is 0.5.
	public float doubleClickWaitTime = 0.5f;

	// Start() is implicitly called by Unity.
	protected new void Start()
	{
		base.Start();
		
		mouseDown += MouseDown;
		mouseUp += MouseUp;
		
		// Default setup.
		SetActiveImage();
		SetButtonState(ButtonState);
	}
	
	protected virtual void Reset()
	{
		buttonState = ButtonState.Enabled;	
	}
	
	protected virtual void SetActiveImage()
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
	/// Handles the double click.
	/// </summary>
	/// <param name='t'>
	/// touch information of the mouse down event
	/// </param>
	void HandleDoubleClick(TouchInfo t)
	{
		float currentTime = Time.timeSinceLevelLoad;
		bool isClickWithinTimeWindow = currentTime <= lastClickTime + doubleClickWaitTime;
		Mathf mathf = new Mathf();
		Vector2 currentPosition = MathfExtensions.Abs(mathf, t.position - lastClickPosition);
        
		bool isClickWithinMaxTravel = 
            currentPosition.x <= MathfExtensions.Abs(mathf, doubleClickPositionOffset).x &&
            currentPosition.y <= MathfExtensions.Abs(mathf, doubleClickPositionOffset).y;
			
		// Check if double-click should be triggered.
		if( isClickWithinTimeWindow && isClickWithinMaxTravel )
		{
			// Invoke double click events.
			InvokeDoubleClickedEvents();
			
			// Perform button-specific double click.
			OnDoubleClick();
		} 
		else
		{
			lastClickPosition = t.position;
		}
		
		// Setup for next mouse-down.
		lastClickTime = currentTime;
	}
	
	/// <summary>
	/// This event is called by scrollable image via message from slider component of that control
	/// To use this special mouse down event the SliderClickThroughBehaviour sliderMouseDownBehaviour AND SliderClickThroughBehaviour sliderMouseUpBehaviour values should be set
	/// Used for clickthrough events from sliders.
	/// </summary>	
	void OnSliderMouseUp()
	{
		if (!clickable)
		{
			return;
		}
		
		switch(sliderMouseUpBehaviour)
		{
		case SliderClickThroughBehaviour.CallEventHandler:
			MouseUp(new TouchInfo(0, Input.mousePosition, 1, TouchPhase.Ended, MouseUpPosition.INSIDE));
			break;
		case SliderClickThroughBehaviour.InvokeEvent:
			if(clicked != null)
			{
				clicked(this);
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// This event is called by scrollable image via message from slider component of that control
	/// To use this special mouse down event the SliderClickThroughBehaviour sliderMouseDownBehaviour AND SliderClickThroughBehaviour sliderMouseUpBehaviour values should be set
	/// Used for clickthrough events from sliders.
	/// </summary>	
	void OnSliderMouseDown()
	{
		if (!clickable)
		{
			return;
		}
		
		switch(sliderMouseDownBehaviour)
		{
		case SliderClickThroughBehaviour.CallEventHandler:
			MouseDown(new TouchInfo(0, Input.mousePosition, 1, TouchPhase.Ended));
			break;
		case SliderClickThroughBehaviour.InvokeEvent:
			if(clicking != null)
			{
				clicking(this);
			}
			break;
		default:
			break;
		}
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
		
		// Handle double-click states.
		if (enableDoubleClick)
		{
			HandleDoubleClick(touch);
		}
		
		if (((bool)AudioRepo) && (playAudioWhenClicked))
		{
			AudioRepo.playAudioSource(AudioRepo.menu_buttonClick,false,AudioType.EFFECTS);
		}
		
		buttonState = ButtonState.Clicked;
		SetActiveImage();	
		
		InvokeClickingEvents();		
		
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
			Debug.Log (String.Format("MouseUp called on button: \'{0}\'.",gameObject.name));	
		}
		if( clickable == false )
		{
			return;
		}
		
		if(touch.touchUpRelativePosition == MouseUpPosition.INSIDE)
		{
			buttonState = ButtonState.Enabled;
			SetActiveImage();	
			
			InvokeClickedEvents();
			
			OnButtonUp();	
		}
		else
		{
			if(clickCanceled != null)
			{
				clickCanceled(this);
			}
			Reset();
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
	
	protected virtual void OnDoubleClick()
	{	
	}
	
	void InvokeClickingEvents()
	{
		if(clicking != null)
		{
			clicking(this);
		}
				
		if( buttonMessages.messageTarget != null &&
			buttonMessages.clicking != null && 
			!buttonMessages.clicking.Equals("") )
		{
			buttonMessages.messageTarget.SendMessage(buttonMessages.clicking, this, buttonMessages.options);
		}
	}
	
	void InvokeClickedEvents()
	{
		if(clicked != null)
		{
			clicked(this);
		}
		
		if( buttonMessages.messageTarget != null && 
			buttonMessages.clicked != null && 
			!buttonMessages.clicked.Equals("") )
		{
			buttonMessages.messageTarget.SendMessage(buttonMessages.clicked, this, buttonMessages.options);
		}
	}
	
	void InvokeDoubleClickedEvents()
	{
		if(doubleClicked != null)
		{
			doubleClicked(this);
		}
		
		if( buttonMessages.messageTarget != null && 
			buttonMessages.doubleClicked != null && 
			!buttonMessages.doubleClicked.Equals("") )
		{
			buttonMessages.messageTarget.SendMessage(buttonMessages.doubleClicked, this, buttonMessages.options);
		}
	}
}

[Serializable]
public class ButtonMessages
{	
	public GameObject messageTarget;
	public SendMessageOptions options;
	
	public string clicking;
	public string clicked;
	public string doubleClicked;
}
