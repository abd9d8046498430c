/*
 * Fades a logo in with OnGUI, holds it for waitTime seconds or until any key when waitForInput is
 * set, fades it out, then sends finishedEventName to finishedEventTarget and removes this
 * component. Update advances alpha and the wait, while OnGUI draws and moves from fade-in to
 * waiting and from fade-out to finish. In the editor without enableInEditMode, or with enable off,
 * it finishes at once.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{

	public bool enable;
	public bool enableInEditMode = false;
	public int guiDepth = 0;
	
	public Texture2D splashLogo;
	public float fadeSpeed = 0.3f;
	
	public float waitTime = 0.5f;
	public bool waitForInput = false;
	public bool startAutomatically = true;
	public enum LogoPositioning
	{
		Centered,
		Stretched
	}
	public LogoPositioning logoPositioning;
	public GameObject finishedEventTarget;
	public string finishedEventName;
	
	enum FadeStatus
	{
		Paused,
		FadeIn,
		FadeWaiting,
		FadeOut,
		Finished
	}
	
	private FadeStatus status = FadeStatus.FadeIn;
	
	private float timeFadingInFinished;
	private float alpha;
	private Rect splashLogoPos = new Rect();
	
	void Start()
	{
		// && binds tighter than ||, so this reads (editor and not enableInEditMode) or not enable.
		if ((Application.platform == RuntimePlatform.WindowsEditor
		     || Application.platform == RuntimePlatform.OSXEditor) && !enableInEditMode || !enable)
		{ Finished(); return; }
		
		// When not automatic, Paused does nothing until StartSplash sets FadeIn.
		if (startAutomatically)
			status = FadeStatus.FadeIn;
		else
			status = FadeStatus.Paused;
		
		// Centered example: a 256-wide logo on a 1024-wide screen starts at x 384.
		if (logoPositioning == LogoPositioning.Centered)
		{
			splashLogoPos.x = Screen.width*.5f - splashLogo.width*.5f;
			splashLogoPos.y = Screen.height*.5f - splashLogo.height*.5f;
			splashLogoPos.width = splashLogo.width;
			splashLogoPos.height = splashLogo.height;
		}
		else
		{
			splashLogoPos.x = 0;
			splashLogoPos.y = 0;
			splashLogoPos.width = Screen.width;
			splashLogoPos.height = Screen.height;
		}
	}
	
	public void StartSplash()
	{
		status = FadeStatus.FadeIn;
	}
	
	void Update()
	{
		switch(status)
		{
			
		case FadeStatus.FadeIn:
			alpha += fadeSpeed*Time.deltaTime;
			break;
			
		case FadeStatus.FadeWaiting:
			if ((!waitForInput && Time.time >= timeFadingInFinished + waitTime) ||
			    (waitForInput && Input.anyKey))
			{
				status = FadeStatus.FadeOut;
			}
			break;
			
		case FadeStatus.FadeOut:
			alpha += -fadeSpeed*Time.deltaTime;
			break;
		}
	}
	
	void OnGUI()
	{
		GUI.depth = guiDepth;
		
		if (splashLogo != null)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp01(alpha));
			GUI.DrawTexture(splashLogoPos, splashLogo);
			
			// alpha can pass 1 by up to one frame's step; clamping it back to 1 starts the wait
			// timer from this frame.
			if (alpha > 1f)
			{
				status = FadeStatus.FadeWaiting;
				timeFadingInFinished = Time.time;
				alpha = 1;
			}
			// Both transitions happen only while splashLogo is set, and alpha below zero is drawn
			// clamped to fully transparent.
			if (status == FadeStatus.FadeOut && alpha <= 0)
			{
				if (status == FadeStatus.FadeOut)
					Finished ();
			}
		}
	}
	
	void Finished()
	{
		if (finishedEventTarget != null)
			finishedEventTarget.SendMessage(finishedEventName);
		status = FadeStatus.Finished;
		// Destroys only this component, stopping Update and OnGUI; the GameObject remains.
		Destroy(this);
	}
	
	void OnDrawGizmos()
	{
		/* Draw a semitransparent red cube at the transforms position */
		Gizmos.color = new Color(1, 0, 0, 0.5f);
		Gizmos.DrawCube(transform.position, new Vector3(1,1,1));
	}
}
