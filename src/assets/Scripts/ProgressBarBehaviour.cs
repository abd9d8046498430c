/*
 * Lays out a three-part bar each frame: the left cap stays at x -5, the body is scaled and
 * centered to cover the fraction scale of the width left after the caps, and the right cap sits at
 * the body's end.
 */
using UnityEngine;

public class ProgressBarBehaviour : MonoBehaviour
{
	public GameObject body, right, left;
	private const float TOTALSIZE = 10.0f;
	private const float EPSILON = 0.002f;
	
	public float leftSize = 0.3f;
	public float rightSize = 0.3f;
	private float bodyScale = 0.97f;
	public float scale = 0.1f; // 0.0 - 1.0, shows how much is loaded
	public bool refreshEnabled = true;
	
	// Use this for initialization
	void Start()
	{
		if (body == null)
			body = transform.FindChild("Body").gameObject;
		if (right == null)
			right = transform.FindChild("Right").gameObject;
		if (left == null)
			left = transform.FindChild("Left").gameObject;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (!refreshEnabled)
			return;
		
		// With both caps 0.3 this is (10-0.15-0.15)/10 = 0.97; at scale 0.5, _tempscale is 4.85,
		// the body sits at -2.425 and the right cap at 0.15.
		bodyScale = (TOTALSIZE-leftSize/2-rightSize/2)/TOTALSIZE;
		float _tempscale = (TOTALSIZE*bodyScale*scale);
		body.transform.localPosition =
			new Vector3(-5+rightSize/2+(_tempscale/2),body.transform.localPosition.y,body.transform.localPosition.z);
		left.transform.localPosition = new Vector3(-5,
			left.transform.localPosition.y,left.transform.localPosition.z);
		right.transform.localPosition = new Vector3(-5+leftSize/2+rightSize/2+(_tempscale),
			right.transform.localPosition.y,right.transform.localPosition.z);
		// Added after the positions are computed, so it enlarges only the body's scale.
		bodyScale+=EPSILON;
		body.transform.localScale = new Vector3(bodyScale*scale,body.transform.localScale.y,body.transform.localScale.z);
	}
}
