using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Linearly interpolates from a given list of vectors.
/// Used for camera movement
/// </summary>
public class LinearInterpolation
{
    public List<Vector3> Vector3List { get; set; }

    public Vector3 interpolateVector3List(float t)
    {
        if (Vector3List == null)
        {
            throw new Exception("Vector3List is not set!");
        }


        // 'clamp' the value to [0, 1]
        if (t < 0) t = 0;
        if (t > 1) t = 1;

        // Spreads t over the Count - 1 segments between neighbouring points. With 5 points and t =
        // 0.6, factor is 2.4: segment 2, blended 0.4 of the way to point 3.
        float factor = t * (Vector3List.Count - 1);
        int lowerBound = Mathf.FloorToInt(factor);           // the lower bounding index

        // At t = 1 lowerBound equals Count - 1, so there is no next point and the last one is
        // returned as is.
        if (lowerBound < Vector3List.Count - 1)             // parameter is still in [0, 1[ interval
        {      
            return linearInterpolation(Vector3List[lowerBound], Vector3List[lowerBound + 1], factor - lowerBound);
        }
        else                                                // t is beyond the intervall 
        {
            return Vector3List[Vector3List.Count - 1];      // return the value of the last vector in the list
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
}
