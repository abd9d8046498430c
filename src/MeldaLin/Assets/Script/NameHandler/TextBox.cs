/*
 * Draws an editable name field, limited to 50 characters, on platforms other than Android and
 * iPhone while no load screen is shown, and keeps the typed text in SnailName.
 */
using UnityEngine;

public class TextBox : MonoBehaviour {

    private string snailName = string.Empty;

    public static bool editEnabled;

    public float horizontalScale = 1.0f, verticalScale = 1.0f;

    public float horizontalOffsetPercent=0.0f, verticalOffsetPercent=0.0f;

    public string SnailName { get { return snailName; } set { snailName = value; } }

    

    void OnGUI()
    {
        if (Application.platform != RuntimePlatform.Android
                    && Application.platform != RuntimePlatform.IPhonePlayer
                    && !MenuHandler.GetInstance().LoadScreenActive)
        {

            // Scales are fractions of the screen; the box is centred, then shifted by the offset
            // percents. A width scale of 0.5 on an 800-pixel screen gives a 400-pixel box starting
            // at x 200.
            snailName = GUI.TextField(new Rect(
                            Screen.width * horizontalOffsetPercent + Screen.width / 2 - Screen.width * horizontalScale / 2,
                            Screen.height * verticalOffsetPercent + Screen.height / 2 - Screen.height * verticalScale / 2,
                            Screen.width * horizontalScale,
                            Screen.height * verticalScale),
                            snailName, 50);
        }
    }


}
