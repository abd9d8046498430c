/*
 * Tracks a loading screen: Activate stores the scenes and, when asked to show, hands
 * TouchHandler's current camera and audio listener over to this screen's camera. Each frame Update
 * polls GetProgressFunction for those scenes and sets Ready once it reports 1.0 or more;
 * Deactivate clears the success callback and the scenes and switches the cameras off.
 */
using UnityEngine;
using AssemblyCSharp;

public class LoadScreenBehaviour : MonoBehaviour
{
	public delegate void LoadSuccess(LoadScreenBehaviour ls);
	public LoadSuccess LoadSuccessFunction; 
	
	public delegate float GetProgress(int[] scenes);
	public GetProgress GetProgressFunction; 
	
	public Camera myCamera; 
	public MenuHandler menuHandler;
	
	protected int[] scenes;
	protected bool ready;
	

	
	public bool Ready{
		get{ return ready; }
	}	
	
	public virtual void Activate(int[] scenes, bool show)
	{
		// Reset so a repeated activation is not reported ready from an earlier load.
		ready = false;
		
		this.enabled = true;
		this.scenes = scenes;
		
		if (show)
		{
			if (TouchHandler.CurrentCamera!=null)
			{
				if (TouchHandler.CurrentCamera.GetComponent<AudioListener>() != null)
					TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
				TouchHandler.CurrentCamera.enabled = false;
			}
			
			TouchHandler.CurrentCamera = myCamera;
			myCamera.GetComponent<AudioListener>().enabled = true;
			myCamera.enabled = true;
		}
	
		
	}	
	
	
	public virtual void Deactivate(bool cameraDeactivate)
	{
		LoadSuccessFunction = null;
		this.enabled = false;
		this.scenes = null;
		
		if (TouchHandler.CurrentCamera!=null && cameraDeactivate)
		{
			TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
			TouchHandler.CurrentCamera.enabled = false;
		}		
		myCamera.GetComponent<AudioListener>().enabled = false;
		myCamera.enabled = false;
		
		
		
	}
	
	
	protected virtual void Update()
	{
		
		if (GetProgressFunction == null)
			return;
		
		// Once set, ready stays true until the next Activate.
		if (GetProgressFunction(scenes)>= 1.0f)
		{
			ready = true;
		}
		
		
		
	}
}
