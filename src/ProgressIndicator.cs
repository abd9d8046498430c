/*
 * Shows a busy state: StartIndication turns on the fader at 0.6 alpha, spins the ring and blocks
 * all touch input, and StopIndication undoes all three, so each start needs a matching stop.
 */
using UnityEngine;
using AssemblyCSharp;

public class ProgressIndicator: MonoBehaviour {
		
		public LinearRotator2D ring;
		public GameObject fader;
		public float fadeTime;
		
		private const string TWEEN_NAME = "ProgressIndieTween";
	
		public void StartIndication()
		{
			fader.renderer.enabled = true;
			Color tmp = fader.GetComponent<MeshRenderer>().material.color;
			fader.GetComponent<MeshRenderer>().material.color = new Color(tmp.r, tmp.g, tmp.b, 0.6f);
			ring.StartRotation();
			TouchHandler.getInstance().enableTouchHandling = false;	
		}
		public void StopIndication()
		{
			ring.StopRotation();
			fader.renderer.enabled = false;
			TouchHandler.getInstance().enableTouchHandling = true;
		}
		
}
