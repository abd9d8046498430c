/*
 * Drives a horizontal volume slider. A touch or mouse press sets mozog_e, and while it is set
 * Update follows the pointer. It clamps the handle between MinimumX and MaximumX, turns that
 * position into a 0 to 100 percent, resizes the fill bar and raises OnVolumeChanged. SetVolume
 * maps percent back to a position without raising the event.
 */
using UnityEngine;
using AssemblyCSharp;

public class VolumeControl : MonoBehaviour {
    public delegate void volumeChanged(VolumeControl sender);
    public event volumeChanged OnVolumeChanged;
    public bool mozog_e;
    public int percent;
    public GameObject   Objektum;
    public Camera       cam;
    public float        MinimumX;
    public float        MaximumX;
    public ResizableObject resizable;
    
	// Use this for initialization
	void Start () {
        mozog_e = false;
	}

    public void mouseuponoutside(){
        mozog_e = false;
    }

    void OnTouchDown(TouchInfo t){
        mozog_e = true;
    }
    void OnTouchUp(TouchInfo t){
        mozog_e = false;
    }
    void OnMouseDown(){
        mozog_e = true;
    }
    void OnMouseUp(){
        mozog_e = false;
    }

    public void SetVolume(int volume)
    {
        this.percent = volume;
        
        // Example: MinimumX -2, MaximumX 2 and volume 75 give x = -2 + 4 * 75 / 100 = 1.
        var x = this.MinimumX + (this.MaximumX - this.MinimumX) * this.percent / 100;
        this.Objektum.transform.position = new Vector3(x, this.Objektum.transform.position.y, this.Objektum.transform.position.z);
        // Unlike Update, this finds the fill bar by the object name SliderBar instead of using the
        // resizable field.
        var vol = GameObject.Find("SliderBar").GetComponent<ResizableObject>();
        vol.width = vol.maxWidth/100 * this.percent;

    }
	// Update is called once per frame
    void Update()
    {
        if (!mozog_e)
        {
            return;
        }

           var tmp = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-17));
           var x = tmp.x;
           if (x < MinimumX)
               x = MinimumX;
           if (x > MaximumX)
               x = MaximumX;
        
             this.Objektum.transform.position = new Vector3(x, this.Objektum.transform.position.y, this.Objektum.transform.position.z);

            // This inverts SetVolume: x 1 between -2 and 2 gives 75. The event fires on every
            // frame while dragging, even when the percent is unchanged.
            var value = 100f * ((x - MinimumX) / (MaximumX - MinimumX));
            this.percent = Mathf.RoundToInt(value);
            this.resizable.width = this.resizable.maxWidth / 100 * this.percent;

            if (this.OnVolumeChanged != null)
                this.OnVolumeChanged(this);
        }
    
}
