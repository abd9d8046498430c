/*
 * Gives its object a double heartbeat: every frequency seconds it scales up to maxScale, back to
 * the scale it had at Start, up again and down again. iTween chains the steps, calling the next
 * method by name on this object when each tween completes.
 */
using UnityEngine;

public class PulseObject : MonoBehaviour
{
    public float frequency =  4.0f;
    public float scaleUpTime =  0.2f;
    public Vector3 maxScale;
    public iTween.EaseType scaleUpEaseType = iTween.EaseType.easeOutCirc;
    public float scaleDownTime =  0.2f;
    public iTween.EaseType scaleDownEaseType = iTween.EaseType.easeInOutCirc;

    private float timeToNewPulse;
    private Vector3 minScale;

    // Use this for initialization
    void Start()
    {
        timeToNewPulse = 0.0f;
        minScale = gameObject.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        timeToNewPulse += Time.deltaTime;
        // frequency is a period in seconds; with the defaults the four 0.2 s steps take 0.8 s,
        // then the object rests until 4 s after the last pulse began.
        if (timeToNewPulse >= frequency)
        {
            timeToNewPulse = 0.0f;
            pulse();
        }
    }

    void pulse()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", maxScale, "time", scaleUpTime, "oncomplete", "scaleUpCompleted", "oncompletetarget", gameObject, "easetype", scaleUpEaseType));
    }

    void scaleUpCompleted()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", minScale, "time", scaleDownTime, "oncomplete", "scaleDownCompleted", "oncompletetarget", gameObject, "easetype", scaleDownEaseType));
    }

    void scaleDownCompleted()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", maxScale, "time", scaleUpTime, "oncomplete", "scaleUpCompleted2", "oncompletetarget", gameObject, "easetype", scaleUpEaseType));
    }

    void scaleUpCompleted2()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", minScale, "time", scaleDownTime, "easetype", scaleDownEaseType));
    }
}
