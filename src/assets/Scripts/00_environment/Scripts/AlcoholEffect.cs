/*
 * Animates two wave matrices on the renderer's shared material each frame, so every object using
 * that material moves together.
 */
using UnityEngine;

public class AlcoholEffect : MonoBehaviour {
    Material mat;
    public float waveScale;
    public float scrollSpeed = 0.1f;
    public Vector4 waveSpeed = new Vector4(1, 1, -1, -1);

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
        if (!renderer) return;
        
        var material = renderer.sharedMaterial;
        if (!material) return;
        
        var time = Time.time / 10.0f;
        Vector3 scale = new Vector3(1.5f / waveScale, 1f, 1.0f / waveScale);

        // With waveScale 1 the scale is (1.5, 1, 1); at 10 s of play time t is 1 and the x offset
        // is 1 / 1.5 * 0.85 ≈ 0.57. The second matrix uses the z and w speeds and a scale 1.2
        // times larger.
        Vector3 translation = new Vector3((time * waveSpeed.x / scale.x) * 0.85f, (time * waveSpeed.y / scale.y) * 0.85f, 0.0f);
        Matrix4x4 waveMatrix = Matrix4x4.TRS(translation, Quaternion.identity, scale);
        material.SetMatrix("_WaveMatrix", waveMatrix);

        translation = new Vector3((time * waveSpeed.z / scale.x) * 0.85f, (time * waveSpeed.w / scale.y) * 0.85f, 0.0f);
        waveMatrix = Matrix4x4.TRS(translation, Quaternion.identity, scale * 1.2f);
        material.SetMatrix("_WaveMatrix2", waveMatrix);
	}
}
