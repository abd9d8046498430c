using UnityEngine;

public class LoadScreen1 : LoadScreenBehaviour
{
	/// <summary>
	/// Speed multiplier in hider mask movement.
	/// </summary>
	public float movementSpeed = 1f;

	/// <summary>
	/// The minimum x size for the hider mask.
	/// </summary>
	public float minx;

	/// <summary>
	/// The maximum x size for the hider mask.
	/// </summary>
	public float maxx;

	/// <summary>
	/// The interpolate delay.
	/// </summary>
	public float interpolateDelay = 0.2f;

	/// <summary>
	/// Should the load screen wait until progressbar is finnished until it triggers the load success event
	/// </summary>
	public bool waitUntilProgressbarFinishes = true;

	/// <summary>
	/// The hider image for which the scale x is modified.
	/// </summary>
	public GameObject hider;

	/// <summary>
	/// The background.
	/// </summary>
	public MeshRenderer background;

	/// <summary>
	/// The desired hider scale.
	/// </summary>
	private float desiredHiderScale;

	/// <summary>
	/// The actual hider scale.
	/// </summary>
	private float actualHiderScale;

	/// <summary>
	/// If true then the progresbar has reached it's final value and maxx.
	/// </summary>
	private bool progressBarFinished;

	/// <summary>
	/// Default x scale for the hider mask.
	/// </summary>
	private float initialScaleX;

	/// <summary>
	/// If true initialization has been done.
	/// </summary>
	private bool isInitialized;

	/// <summary>
	/// The background stays hidden until the first Activate.
	/// </summary>
	private void Awake()
	{
		this.initialScaleX = base.transform.localScale.x;
		this.background.enabled = false;
		this.SetVisible(false);
	}

	private void Initialize()
	{
		this.isInitialized = true;
		this.background.enabled = true;
		this.SetVisible(true);
	}

	public override void Activate(int[] scenes, bool show)
	{
		if (!this.isInitialized)
		{
			// Initialization is deferred to the first activation and runs only once.
			this.Initialize();
		}
		base.Activate(scenes, show);
		// Every activation restarts the bar from the full initial width.
		this.progressBarFinished = false;
		this.actualHiderScale = this.initialScaleX;
	}

	protected override void Update()
	{
		base.Update();
		if (!this.isInitialized)
		{
			return;
		}
		// The target shrinks as progress grows; with initialScaleX 2 and progress 0.25 the target
		// is 1.5.
		this.desiredHiderScale = this.initialScaleX - this.initialScaleX * this.GetProgressFunction(this.scenes);
		this.UpdateHiderScale();
		Vector3 from = new Vector3(this.actualHiderScale, this.hider.transform.localScale.y, this.hider.transform.localScale.z);
		// With the default 0.2, each frame closes 20% of the remaining gap, so the visible hider
		// trails actualHiderScale.
		this.hider.transform.localScale = Vector3.Lerp(this.hider.transform.localScale, from, this.interpolateDelay);
		// The callback fires on every frame while these conditions hold, not just once.
		if (this.Ready && this.LoadSuccessFunction != null)
		{
			if (this.waitUntilProgressbarFinishes)
			{
				if (this.progressBarFinished)
				{
					this.LoadSuccessFunction(this);
				}
			}
			else
			{
				this.LoadSuccessFunction(this);
			}
		}
	}

	private void UpdateHiderScale()
	{
		// The scale only ever decreases; a target above the current value is ignored.
		if (this.desiredHiderScale > this.actualHiderScale)
		{
			return;
		}
		// With movementSpeed 1 and a 0.02 s frame, the scale drops by 0.02.
		this.actualHiderScale -= this.movementSpeed * Time.deltaTime;
		if (this.actualHiderScale < this.desiredHiderScale)
		{
			this.actualHiderScale = this.desiredHiderScale;
		}
		// The 0.005 margin counts the bar as finished just before it reaches maxx.
		if (this.actualHiderScale < this.maxx + 0.005f)
		{
			this.progressBarFinished = true;
		}
	}

	private void SetVisible(bool visible)
	{
		this.background.gameObject.SetActiveRecursively(visible);
	}
}
