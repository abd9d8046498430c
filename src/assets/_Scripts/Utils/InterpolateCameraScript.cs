/*
 * Moves this object along a chain of positions, interpolating Euler rotations in step and giving
 * each segment an equal share of totalTime. Update drives it each frame while EnableInterpolation
 * is set and at least two points exist. At the end it snaps to the last point and clears the flag.
 * ElapsedTime is never reset here, so zero it before restarting.
 */
using UnityEngine;

public class InterpolateCameraScript : MonoBehaviour
{
    public Vector3[] pointsToFollowForPosition; 
    public Vector3[] pointsToFollowForRotation;

    public bool EnableInterpolation
    {
        get;
        set;
    }

    public float ElapsedTime
    {
        get { return elapsedTime; }
        set { elapsedTime = value; }
    }

    public float totalTime = 5f;  //------------------------>>>velocity control

    private float elapsedTime;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (EnableInterpolation && pointsToFollowForPosition.Length >= 2)
        {
           interpolate();
        }
    }

    private Vector3 linearInterpolation(Vector3 vec1, Vector3 vec2, float t)
    {
        // 'clamp' the value to [0, 1]
        float tVal = t;
        if (tVal < 0) tVal = 0;
        if (tVal > 1) tVal = 1;
        
        Vector3 vecDifference = vec2 - vec1;
        return vec1 + ((vecDifference) * tVal);
    }

    private void interpolate()
    {
        // With 3 points and totalTime 5, each segment takes 2.5 s, so at 3.0 s id is 1.2, which
        // means segment 1 at 20%.
        float pointLength = totalTime / (pointsToFollowForPosition.Length-1);
        float id = elapsedTime / pointLength;
        int l = Mathf.FloorToInt(id);
        if (l < pointsToFollowForPosition.Length-1)
        {
            this.transform.position = linearInterpolation(pointsToFollowForPosition[l], pointsToFollowForPosition[l+1], id-l);
            // The rotation array needs entries at every index used for positions.
            this.transform.rotation = Quaternion.Euler(linearInterpolation(pointsToFollowForRotation[l], pointsToFollowForRotation[l + 1], id - l));
        }
        else
        {
            this.transform.position = pointsToFollowForPosition[pointsToFollowForPosition.Length-1];
            this.transform.rotation = Quaternion.Euler(pointsToFollowForRotation[pointsToFollowForRotation.Length - 1]);
            EnableInterpolation = false;
        }
        // Time advances after positioning, so the first frame sits exactly on the first point.
        elapsedTime += Time.deltaTime;
      
    }
}
