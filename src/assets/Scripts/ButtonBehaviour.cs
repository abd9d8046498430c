/*
 * Turns mouse and touch presses into click events: a press sets mouseDownOccured and, if enabled,
 * highlights; a release un-highlights and, when a listener exists, plays the click sound and
 * raises clicked. Highlighting swaps renderer visibility between the plain and highlight objects
 * unless overrideSwitchBehaviour is set. Hide and Show toggle the renderers of this object and its
 * direct children, and Show restores the last on/off state.
 */
using UnityEngine;

public class ButtonBehaviour : MonoBehaviour
{
	public bool button_enabled = true;
	public GameObject plain, highlight;
	public int id;
	public bool highlightOnMouseDown = true;
	public bool overrideSwitchBehaviour;
	
	public delegate void Clicked(ButtonBehaviour button);
	public event Clicked clicked;
	
	private bool mouseDownOccured;
	private bool buttonState;
	
	// Use this for initialization
	void Start()
	{
		// SwitchOff runs before plain falls back to this object, so on this first call a null
		// plain is simply skipped by SetVisible.
		SwitchOff();
		
		if (plain == null)
			plain = gameObject;
	}
	
	void OnMouseUp()
	{
		mouseup();
	}
	
	void OnTouchDown()
	{
		mousedown();
	}
	
	void OnTouchUp()
	{
		mouseup();
	}
	
	void OnMouseDown()
	{
		mousedown();
	}
	
	public void Hide()
	{
		if (renderer != null)
		{
			renderer.enabled = false;
		}
		
		foreach(Transform child in transform)
		{
			if (child.renderer != null)
			{
				child.renderer.enabled = false;
			}
		}
	}
	
	public void Show()
	{
		if (renderer != null)
		{
			renderer.enabled = true;
		}
		
		foreach(Transform child in transform)
		{
			if (child.renderer != null)
			{
				child.renderer.enabled = true;
			}
		}
		
		Switch (buttonState);
	}
	
	public void SwitchOn()
	{
		buttonState = true;
		Switch(true);
	}
	
	public void SwitchOff()
	{
		buttonState = false;
		Switch(false);
	}
	
	public void EnableRendererDisableButton()
	{
		if (renderer != null)
		{
			renderer.enabled = true;
		}
		
		button_enabled = false;
	}
	
	public void DisableRendererEnableButton()
	{
		if (renderer != null)
		{
			renderer.enabled = false;
		}
		
		button_enabled = true;
	}
	
	/// <summary>
	/// Clears a pending press without raising clicked, un-highlighting only if the button is
	/// enabled.
	/// </summary>
	public void mouseuponoutside()
	{
		if (button_enabled && mouseDownOccured)
		{
			SwitchOff();
		}
		
		mouseDownOccured = false;
	}
	
	public void mouseup()
	{
		if (button_enabled && mouseDownOccured)
		{
			SwitchOff();
			if (clicked != null)
			{
				AudioClipRepository audioClipRep = AudioClipRepository.getInstance();
				audioClipRep.playAudioSource(audioClipRep.menu_buttonClick, false, AudioType.EFFECTS);
				
				clicked(this);
			}
		}
		
		mouseDownOccured = false;
    }
	
	public void mousedown()
	{
		mouseDownOccured = true;
		if (button_enabled && highlightOnMouseDown)
		{
			SwitchOn();
		}
	}
	
	private void SetVisible(GameObject o, bool b)
	{
		if (o == null)
			return;
		
		// The result includes o itself and every descendant, and components on one object share
		// its renderer, so a renderer may be set several times.
		Component[] comps = o.GetComponentsInChildren<Component>();
		
		for (int i = 0; i < comps.Length; i++)
			if (comps[i].renderer != null)
				comps[i].renderer.enabled=b;
	}
	
	private void Switch(bool b)
	{
		if (overrideSwitchBehaviour)
		{
			return;
		}
		
		SetVisible(plain, !b);
		SetVisible(highlight, b);
	}
}
