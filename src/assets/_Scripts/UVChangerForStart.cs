using UnityEngine;

// the skirmish start sign: the next image of its texture strip (3, 2, 1, go) every secondsPerImage
public class UVChangerForStart : MonoBehaviour
{
    public int numberOfImages = 4;
    public float secondsPerImage = 1f;

    private bool startCountDown;
    private float elapsed;

    public bool StartCountDown
    {
        set { startCountDown = value; }
    }

    void Update()
    {
        if (!startCountDown || renderer == null || numberOfImages <= 0)
        {
            return;
        }
        elapsed += Time.deltaTime;
        int image = Mathf.Clamp((int)(elapsed / secondsPerImage), 0, numberOfImages - 1);
        renderer.material.mainTextureOffset = new Vector2((float)image / numberOfImages, 0);
    }
}
