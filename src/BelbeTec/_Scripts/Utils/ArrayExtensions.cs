/*
 * Extension helpers for arrays: picking a random element, transforming Vector3 arrays in place,
 * and copying boxed object arrays into typed arrays.
 */
using UnityEngine;

public static class ArrayExtensions {
	public static T getRandomElement<T>(this T[] array)  {
		// Random.Range with int arguments excludes the upper bound, so the index stays within
		// 0..Length-1; an empty array has no valid index.
		return array[Random.Range(0, array.Length)];
	}
	
	public static void rotateTo(this Vector3[] arr, Quaternion rotation)   {
		for(int i=0; i<arr.Length; i++) {
			arr[i] = rotation * arr[i];
		}
	}
	
	public static void scaleTo(this Vector3[] arr, Vector3 scale)   {
		for(int i=0; i<arr.Length; i++) {
			Vector3 p = arr[i];
			// Set on the array element changes the stored vector itself, because indexing an array
			// of structs gives the element, not a copy.
			arr[i].Set(p.x*scale.x, p.y*scale.y, p.z*scale.z);
		}
	}
	
	public static void translateTo(this Vector3[] arr, Vector3 translation)   {
		for(int i=0; i<arr.Length; i++) {
			Vector3 p = arr[i];
			arr[i].Set(p.x+translation.x, p.y+translation.y, p.z+translation.z);
		}
	}
	
	public static void applyTransform(this Vector3[] arr, MeshTransform t) {
		if(arr == null) return;
		for(int i=0; i<arr.Length; i++) {
			// Rotates first, then scales per axis, then translates: with identity rotation, scale
			// (2,1,1) and position (0,5,0), the point (1,1,1) becomes (2,6,1). A null array is
			// left alone.
			Vector3 p = t.rotation * arr[i];
			p = new Vector3(
				t.scale.x * p.x + t.position.x, 
				t.scale.y * p.y + t.position.y, 
				t.scale.z * p.z +  t.position.z
			);
			arr[i] = p;
		}
	}

    public static int[] convertToIntArray(this object[] arr)
    {
        var ret = new int[arr.Length];
        for (var i = 0; i < arr.Length; i++)
        {
            // Each element must be a boxed int; unboxing any other type throws
            // InvalidCastException.
            ret[i] = (int)arr[i];
        }

        return ret;
    }

    public static Vector2[] convertToVector2Array(this object[] arr)
    {
        var ret = new Vector2[arr.Length];
        for (var i = 0; i < arr.Length; i++)
        {
            ret[i] = (Vector2)arr[i];
        }
        return ret;
    }

    public static Vector3[] convertToVector3Array(this object[] arr)
    {
        var ret = new Vector3[arr.Length];
        for (var i = 0; i < arr.Length; i++)
        {
            ret[i] = (Vector3)arr[i];
        }
        return ret;
    }

    public static Color[] convertToColorArray(this object[] arr)
    {
        var ret = new Color[arr.Length];
        for (var i = 0; i < arr.Length; i++)
        {
            ret[i] = (Color)arr[i];
        }
        return ret;
    }
	
}
