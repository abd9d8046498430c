using UnityEngine;
using AssemblyCSharp;

//This is an abstract base class for a two state button, i.e. a button which
//only has an enabled and a clicked state.
public class BaseTwoStateButton : BaseButtonHandler
{
	private AudioClipRepository AudioRepo
	{
		get { return AudioClipRepository.getInstance(); }
	}
	
	//Printing debug messages about this button triggering mouse down or mouse up
	public bool debugMode = false;

	//True, if the button is currently pressed
	public bool isClicked = false;

	public delegate void Clicking(BaseTwoStateButton button);
	//This is called when clicking (called at mouse down)
	public event Clicking clicking;
	public delegate void Clicked(BaseTwoStateButton button);
	//This is called when clicked (i.e. called at mouse up inside the button)
	public event Clicked clicked;

	/// <summary>
	/// Variables for interacting with sliders.
	/// </summary>
	public SliderClickThroughBehaviour sliderMouseDownBehaviour;
	public SliderClickThroughBehaviour sliderMouseUpBehaviour;

	//When false no mouse events for this button should occur. Used where the button should just display something.
	public bool clickable = true;

	//Start() is implicitly called by Unity.
	protected new void Start()
	{
		base.Start();
		
		// Nothing here reads a stored state, so after Start the handlers stay subscribed until
		// DisableButton.
		mouseDown += MouseDown;
		mouseUp += MouseUp;
		
		//Default setup
		SetActiveImage();
	}
	
	protected virtual void Reset()
	{
		isClicked = false;
		SetActiveImage();
	}

	protected virtual void SetActiveImage()
	{
	}
	
	protected void EnableButton()
	{
		mouseDown -= MouseDown;
		mouseUp -= MouseUp;
		
		//Need this to guarantee never being subscribed twice.
		mouseDown += MouseDown;
		mouseUp += MouseUp;
	}
	
	/// <summary>
	/// Unlike the other bases, no collider is touched and isClicked is kept; the button just stops
	/// receiving events.
	/// </summary>
	protected void DisableButton()
	{
		mouseDown -= MouseDown;
		mouseUp -= MouseUp;	
	}
	
	void OnSliderMouseUp()
	{
		if( !clickable )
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
			// isClicked is cleared here because MouseUp is bypassed on this path.
			isClicked = false;
			break;
		default:
			break;
		}
	}
	
	void OnSliderMouseDown()
	{
		if( !clickable )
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
			isClicked = true;
			break;
		default:
			break;
		}
	}

	void MouseDown(TouchInfo touch)
	{
		// clickable is checked before logging, so unclickable buttons log nothing.
		if( !clickable )
		{
			return;
		}
		
		if( debugMode == true )
		{
			Debug.Log (string.Format("MouseDown called on button: \'{0}\'.",gameObject.name));	
		}
		
		// There is no playAudioWhenClicked flag here; audio plays whenever the repository converts
		// to true.
		if( AudioRepo )
		{
			AudioRepo.playAudioSource(AudioRepo.menu_buttonClick,false,AudioType.EFFECTS);
		}
		isClicked = true;
		SetActiveImage();	
		
		if(clicking != null)
		{
			clicking(this);
		}
		
		OnButtonDown();
	}

	void MouseUp (TouchInfo touch)
	{
		if( !clickable )
		{
			return;
		}
		
		if( debugMode == true )
		{
			Debug.Log (string.Format("MouseUp called on button: \'{0}\'.",gameObject.name));	
		}
		if(touch.touchUpRelativePosition == MouseUpPosition.INSIDE)
		{
			// isClicked is cleared and the image redrawn before clicked handlers run.
			isClicked = false;
			SetActiveImage();	
			if(clicked != null)
			{
				clicked(this);
			}	
			OnButtonUp();
		}
		else
		{
			// A release outside only resets; clicked and OnButtonUp are not called.
			Reset();	
		}
	}
	
	//Callbacks to be override by child classes when needed.
	protected virtual void OnButtonDown()
	{	
	}
	
	protected virtual void OnButtonUp()
	{	
	}
}
