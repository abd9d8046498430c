/*
 * Fades the camera with iTween using a fader texture loaded from Resources on first use and kept;
 * ResetFading removes the fade overlay.
 */
using UnityEngine;

public static class ScreenFader  {
	

	
	static Texture2D fadeTexture;

	static Texture2D FadeTexture
	{
		get
		{
            if (fadeTexture == null)
            {
                fadeTexture = Resources.Load("Images/MenuGeneral/Fader") as Texture2D;                
            }
            return fadeTexture;
		}
	}

	public static void FadeTo (float amount, float time)
	{
		iTween.CameraFadeAdd(FadeTexture);
		iTween.CameraFadeTo(amount, time);
	}

	public static void ResetFading()
	{
		iTween.CameraFadeAdd(FadeTexture);
		iTween.CameraFadeDestroy();
	}
}
