/*
 * Lets the pointer drag a separate transform along its local X and/or Y axis between a minimum and
 * maximum, and reports where it sits as a 0-to-1 fraction per axis. Press and release events from
 * the base handler switch the pressed state. Each Update while pressed turns the mouse's pixel
 * delta into world units, moves the transform and records momentum. After release that momentum
 * keeps moving the transform while it decays to zero. If the transform ends up past a limit, the
 * crossed edge becomes lastValidLocalPos and a SpringPosition pulls it back during idle frames.
 * Release also compares the press and release positions to raise flick or toss events, and the
 * edge arrows follow the position.
 */
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Attach a collider to move and attach a draggable transform
/// to move it with this script (may be not in the same object)
/// Has options to be vertical (cannot be both vertical and horizontal)
/// handles edge position and has a symbol ("<") that signals the
/// place where it has reached maximum limit
/// </summary>

public class DraggableSlider : BaseButtonHandler
{
	#region delegate definition

	/// <summary>
	/// Draggable slider delegate
	/// </summary>
	/// <param name="sender">Sender.</param>
	public delegate void defaultSliderDelegate(DraggableSlider sender);
	/// <summary>
	/// Raised by calculateSliderPosition on every full Update pass, and by moveSliderIntoPosition
	/// when a position setter runs.
	/// </summary>
	public event defaultSliderDelegate OnPositionChanged;

	public delegate void MovementEventHandler(bool isMoving);
	/// <summary>
	/// Sent with true at most once per press, when the transform has moved more than movementOffset
	/// from where it was at press. Sent with false once when Update goes idle after any pressed
	/// frame, even if no true was sent.
	/// </summary>
	public event MovementEventHandler movementChanged;

	public enum MovementType {None, LeftRight, RightLeft, TopBottom, BottomTop};
	public delegate void FlickedEventHandler(MovementType flickType);
	/// <summary>
	/// Raised from MouseUp via CheckFlick when the press-to-release distance on an enabled axis is
	/// nonzero but below flickMagnitude.
	/// </summary>
	public event FlickedEventHandler onFlick;

	public delegate void TossedEventHandler(MovementType flickType);
	/// <summary>
	/// Raised from MouseUp via CheckToss when the press-to-release distance on an enabled axis is
	/// at least tossMagnitude.
	/// </summary>
	public event TossedEventHandler onToss;

	#endregion

	#region vars

	/// <summary>
	/// Compared with a squared length, so vectors shorter than about 0.224 count as zero.
	/// </summary>
	private const float EPSILON = 0.05f;
	public float dragSpeed = 1.0f;
	public bool verticalMovementEnabled = true;
	public bool horizontalMovementEnabled = false;
	/// <summary>
	/// World distance the transform must move from its press position before movementChanged(true)
	/// is sent.
	/// </summary>
	public float movementOffset = 0.2f;
	public Transform movableTransform;
	
	/// <summary>
	/// Per-frame translation applied after release. It is overwritten on every pressed frame and
	/// shrunk by mitigateMomentum.
	/// </summary>
	private Vector3 momentum = new Vector3(0, 0, 0);
	private Vector2 previousMousePosition = new Vector2();
	private Vector2 currentMousePosition = new Vector2();
	/// <summary>
	/// Limits are in the movable transform's local coordinates. calculateSliderPosition divides by
	/// their difference, so equal minimum and maximum on an enabled axis give a non-finite
	/// fraction.
	/// </summary>
	public Vector2 minimumPosition = new Vector2();
	public Vector2 maximumPosition = new Vector2();
	/// <summary>
	/// Amount per second removed from each momentum component.
	/// </summary>
	public Vector3 mitigation = new Vector3(0,0,0);

	[System.NonSerialized]
	public bool mousePressed = false;
	[System.NonSerialized] 
	private bool mouseDragged = false;
	/// <summary>
	/// Sign of the last drag momentum on each axis, which tells mitigateMomentum which way to decay
	/// it.
	/// </summary>
	private bool is_x_negative = false;
	private bool is_y_negative = false;
	
	/// <summary>
	/// Flick and toss use the world distance between press and release. With the defaults 1 and 5,
	/// a release 3 units away raises neither event.
	/// </summary>
	public float flickMagnitude = 1f;
	public float tossMagnitude = 5f;
	public float tossSpeedMultiplier = 2f;
	/// <summary>
	/// Used in Start to derive how many world units one screen pixel covers.
	/// </summary>
	public float camera_world_distance = 10f;
	/// <summary>
	/// When set, a release without any drag is forwarded to colliders under the pointer (see
	/// MouseUp).
	/// </summary>
	public bool tunnelMouseEvents;

	public bool enableDoubleCheckLimits = false;
	/// <summary>
	/// Width of the band used by the offset checks when enableImmediateRestoreWhenOverstep is on.
	/// </summary>
	public float positionLimitOffset = 0;
	public bool enableImmediateRestoreWhenOverstep = false;

	
	/// <summary>
	/// Normalized positions, 0 at the minimum and 1 at the maximum. They fall outside that range
	/// while the transform oversteps a limit.
	/// </summary>
	private float horizontalPosition;
	private float verticalPosition;
	
	[System.Serializable]
	public class EndPositionMarkerArrows
	{
		public GameObject ArrowUp;
		public GameObject ArrowDown;
		public GameObject ArrowLeft;
		public GameObject ArrowRight;
		public float EndPositionOffset = 0;

		public void EnableVerticalArrows(bool enableArrowUp, bool enableArrowDown) { 
			if(ArrowUp) { ArrowUp.renderer.enabled = enableArrowUp; }
			if(ArrowDown) {ArrowDown.renderer.enabled = enableArrowDown;}
		}
		public void EnableHorizontalArrows(bool enableArrowLeft, bool enableArrowRight) { 
			if(ArrowLeft) {ArrowLeft.renderer.enabled = enableArrowLeft;}
			if(ArrowRight) {ArrowRight.renderer.enabled = enableArrowRight;}
		}
		
	}
	public EndPositionMarkerArrows endPositionMarker = new EndPositionMarkerArrows();
	public SpringPosition springPosition = new SpringPosition();
	
	/// <summary>
	/// World units per screen pixel on each axis, set once in Start.
	/// </summary>
	private Vector2 cameraToWorldTransform = new Vector2();
	/// <summary>
	/// When false and the mouse is up, Update only runs its idle branch. mitigateMomentum, the
	/// limit checks and the press handler keep it current.
	/// </summary>
	public bool requireUpdate = true;
	/// <summary>
	/// Starts true so that no stop event is sent before the first press.
	/// </summary>
	private bool wasMovementStoppedInvoked = true;
	
	protected bool isFirstMovementChangedSent;
	protected Vector3 initialMovableTransformPosition;

	[System.NonSerialized]
	public Vector3 initialMinimumPosition;
	[System.NonSerialized]
	public Vector3 initialMaximumPosition;

	[System.NonSerialized]
	public Vector3 lastValidLocalPos; /* keep in memory from the last moment when there havent been any overstep */
	[System.NonSerialized]
	public bool doRestoreValidPosition;
	[System.NonSerialized]
	public bool isRestoringLastPosition;
	[System.NonSerialized]
	public MovementType movementType = MovementType.None;
	protected float initialDragSpeed;
	private bool doDoubleCheckLimits;
	private Vector3 movablePreviousPosition;
	
	/// <summary>
	/// Shared by every slider instance. A handler that starts while another handler is still
	/// running sees a nonzero count and returns early. Each handler that runs to the end resets it
	/// to zero.
	/// </summary>
	private static int callCounter = 0;
	public bool CanMove {get;set;}
	/// <summary>
	/// The getter has a side effect: it stores the current position, so a second read in the same
	/// frame returns false.
	/// </summary>
	public bool IsMoving
	{
		get
		{
			if(movablePreviousPosition != movableTransform.localPosition)
			{
				movablePreviousPosition = movableTransform.localPosition;
				return true;
			}
			else return false;
		}
	}
	#endregion
	#region public properties
	public float HorizontalPosition
	{
		get
		{
			if(horizontalMovementEnabled == false)
				print("WARNING: HorizontalMovement is disabled!");
			return horizontalPosition;
		}
		
		set
		{
			// When horizontal movement is disabled, the value is ignored and only a warning is
			// printed.
			if(horizontalMovementEnabled)
			{
				horizontalPosition = value;
				// Out-of-range values are clamped, so 1.3 becomes 1, and the transform is then
				// placed at the clamped fraction.
				if(value < 0) {print("WARNING: slider.HorizontalPosition can't be negative. Its value is set to 0."); horizontalPosition = 0;}
				if(value > 1) {print("WARNING: slider.HorizontalPosition can't be greater than 1. Its value is set to 1."); horizontalPosition = 1;}
				moveSliderIntoPosition();
				requireUpdate = true;
			}
			else
				print("WARNING: HorizontalMovement is disabled!");
		}
	}

	public float VerticalPosition
	{
		get
		{
			if(verticalMovementEnabled == false)
				print("WARNING: VerticalMovement is disabled!");
			return verticalPosition;
		}
		
		set
		{
			if(verticalMovementEnabled)
			{
				verticalPosition = value;
				if(value < 0) {print("WARNING: slider.VerticalPosition can't be negative. Its value is set to 0."); verticalPosition = 0;}
				if(value > 1) {print("WARNING: slider.VerticalPosition can't be greater than 1. Its value is set to 1."); verticalPosition = 1;}
				moveSliderIntoPosition();
				requireUpdate = true;
			}
			else
				print("WARNING: VerticalMovement is disabled!");
		}
	}
	#endregion
	
	
	#region methods

	/// <summary>
	/// Runs the base setup, subscribes the press and release handlers, computes the pixel-to-world
	/// scale, hides every arrow, clamps the transform into its limits and stores the limits for
	/// Reset.
	/// </summary>
	public void Start()
	{
		base.Start();
		mouseDown += MouseDown;
		mouseUp +=	MouseUp;

		initialDragSpeed = dragSpeed;

		// Handle initalization of transform to move
		if(movableTransform == null)
			Debug.LogError("No MovableTransform specified for slider.");
		
		if(transform.collider==null)
			print("ERROR: slider requires a collider in order to work.");
		

		// Both branches yield distance/√3/width for X and distance/√3/height for Y. For a
		// 1920x1080 screen and distance 10, that is about 0.00301 on X and 0.00535 on Y.
		if(Screen.width > Screen.height)
		{
			cameraToWorldTransform.x = camera_world_distance/Mathf.Sqrt(3)/Screen.width;
			cameraToWorldTransform.y = cameraToWorldTransform.x * ((float)Screen.width/Screen.height);
		}
		else
		{
			cameraToWorldTransform.y = camera_world_distance/Mathf.Sqrt(3)/Screen.height;
			cameraToWorldTransform.x = cameraToWorldTransform.y * ((float)Screen.height/Screen.width);
		}
		
		endPositionMarker.EnableVerticalArrows(false, false);
		endPositionMarker.EnableHorizontalArrows(false, false);
		
		// Clamping runs on all four limits whether or not each axis is enabled.
		RestrictMovableTransformBetweenLimits(); // Verifies that limits arent overlepashing the movable transform position

		CanMove = true;

		// Store for future reference
		initialMinimumPosition = minimumPosition;
		// Kept so Reset can bring back limits that other code may have changed.
		initialMaximumPosition = maximumPosition;
	}
	
	
	/// <summary>
	/// Each frame runs one of three paths: idle (stop event, spring restore, delayed limit check),
	/// pressed (follow the mouse), or released (detect overstep, or glide on momentum). The last
	/// two then decay momentum, recompute the fractions and recheck the limits.
	/// </summary>
	public void Update ()
	{
		// Only checked on frames where the transform moved since the last frame.
		if (IsMoving && enableImmediateRestoreWhenOverstep)
		{
			CheckHandleOversteppingPositionLimitsWithOffset();
		}

		// Idle when nothing needs updating and the mouse is up, or when movement is switched off
		// through CanMove.
		if(((requireUpdate == false && mousePressed == false) || CanMove == false))
		{
			if (wasMovementStoppedInvoked == false)
			{
				wasMovementStoppedInvoked = true;
				OnMovementChanged(false);
			}
			
			// Handle restoring the last valid position if limits are overstepped
			if (doRestoreValidPosition && springPosition.enabled)
			{
				// Called every idle frame while the flag stays set, so the spring keeps being
				// driven until its call returns true.
				RestoreLastValidPosition();
			}

			// Double check limits after positioning. 
			// For some reason, the limits arent fully working intra-frame (not between Update() calls)
			if (enableDoubleCheckLimits && doDoubleCheckLimits)
			{
				doDoubleCheckLimits = false;
				// The result becomes the restore flag, so a limit found crossed here is sprung
				// back on the next idle frame.
				doRestoreValidPosition = CheckIfSurpassPositionLimits();
			}
			
			return;
		}

		// Clearing the stop flag here means Update will send movementChanged(false) once it next
		// goes idle.
		if(mousePressed)
		{
			wasMovementStoppedInvoked = false;

			// Handle spring interruption
			if (springPosition.enabled)
			{
				// A running spring is cancelled so the drag takes control of the transform.
				if (springPosition.isSpringInProgress && springPosition.doInterruptCurrentSpring == false)
				{
					InterruptPositioning();
				}
			}
			// Get Mouse position from current and last frames
			previousMousePosition = currentMousePosition;
			
			// previousMousePosition now holds last frame's reading, so the pair forms this frame's
			// pixel delta.
			currentMousePosition.x = Input.mousePosition.x;
			currentMousePosition.y = Input.mousePosition.y;
			
			if (horizontalMovementEnabled) CalculateHorizontalMovement();
			if (verticalMovementEnabled) CalculateVerticalMovement();
		}
		
		else
		{
			/* Handle horizontal movement limits */
			if (!doRestoreValidPosition)
			{
				// Overstep detection after release. A horizontal overstep is handled first, and
				// the method returns before the vertical check.
				if (horizontalMovementEnabled)
				{
					if (DoesSurpassMaxX() || DoesSurpassMinX())
					{
						doRestoreValidPosition = true;

						if (DoesSurpassMinX())
						{
							lastValidLocalPos = new Vector3(minimumPosition.x, movableTransform.localPosition.y, movableTransform.localPosition.z);
							requireUpdate = false;
						}
	
						else if (DoesSurpassMaxX())
						{
							lastValidLocalPos = new Vector3(maximumPosition.x, movableTransform.localPosition.y, movableTransform.localPosition.z);
							requireUpdate = false;
						}

						// Returning skips the momentum step and the position recomputation.
						// requireUpdate is now false, so the next frame goes idle and starts the
						// spring.
						return;
					}
				}
				
				if (verticalMovementEnabled)
				{
					if (DoesSurpassMaxY() || DoesSurpassMinY())
					{
						doRestoreValidPosition = true;

						if (DoesSurpassMinY())
						{
							lastValidLocalPos = new Vector3(movableTransform.localPosition.x, minimumPosition.y, movableTransform.localPosition.z);
							requireUpdate = false;
						}

						else if (DoesSurpassMaxY())
						{
							lastValidLocalPos = new Vector3(movableTransform.localPosition.x,maximumPosition.y, movableTransform.localPosition.z);
							requireUpdate = false;
						}

						return;
					}
				}
			}
			
			// Glides by the stored momentum. Once the enabled axes reach zero, requireUpdate is
			// cleared.
			if (IsMomentumZero() == false)
				movableTransform.Translate(momentum);
			else // This way it only calculates the slider position once movement reaches 0 (instead of updating it every frame)
				requireUpdate = false;
			
		}

		/* Handle overstep limits */
		mitigateMomentum();
		// Recomputing here fires OnPositionChanged and updates the arrows on every non-idle frame.
		calculateSliderPosition();

		if (doRestoreValidPosition == false)
		{
			// The boolean result is not used here, but the call still records the restore target
			// and clears requireUpdate on a crossing.
			CheckIfSurpassPositionLimits();
		}
		
		// Schedules a second limit check for the first idle frame after movement stops.
		if(requireUpdate == false) // After movement stopped, double check limits at next Update()
		{
			doDoubleCheckLimits = true;
		}
	}
	/// <summary>
	/// On a crossing beyond the offset band, the spring restore starts at once and the drag ends,
	/// because mousePressed is cleared until the next press.
	/// </summary>
	private void CheckHandleOversteppingPositionLimitsWithOffset()
	{
		if (CheckIfSurpassPositionLimitsWithOffset())
		{
			RestoreLastValidPosition();
			requireUpdate = false;
			mousePressed = false;
		}
	}
	/// <summary>
	/// Checks in a fixed order (vertical minimum, vertical maximum, horizontal minimum, horizontal
	/// maximum) and records only the first crossing found. Returns whether any crossing was found.
	/// </summary>
	private bool CheckIfSurpassPositionLimits()
	{
		if (verticalMovementEnabled && DoesSurpassMinY())
		{
			lastValidLocalPos = new Vector3(movableTransform.localPosition.x, minimumPosition.y, movableTransform.localPosition.z);
			requireUpdate = false;
		}
		else if (verticalMovementEnabled && DoesSurpassMaxY())
		{
			lastValidLocalPos = new Vector3(movableTransform.localPosition.x, maximumPosition.y, movableTransform.localPosition.z);
			requireUpdate = false;
		}
		
		else if (horizontalMovementEnabled && DoesSurpassMinX())
		{
			lastValidLocalPos = new Vector3(minimumPosition.x, movableTransform.localPosition.y, movableTransform.localPosition.z);
			requireUpdate = false;
		}
		
		else if (horizontalMovementEnabled && DoesSurpassMaxX())
		{
			lastValidLocalPos = new Vector3(maximumPosition.x, movableTransform.localPosition.y, movableTransform.localPosition.z);
			requireUpdate = false;
		}
		else
			return false;

		return true;
	}
	/// <summary>
	/// Disabled axes count as zero, so leftover momentum on them never keeps the slider updating.
	/// </summary>
	private bool IsMomentumZero()
	{	
		bool x = (horizontalMovementEnabled) ? momentum.x == 0 : true;
		bool y = (verticalMovementEnabled) ? momentum.y == 0 : true;
		
		return x && y;
	}
	
	/// <summary>
	/// Moves the transform vertically by the mouse delta, sent once per press after the offset
	/// threshold, and records vertical momentum and its sign.
	/// </summary>
	private	void CalculateVerticalMovement()
	{
		float yCoord = currentMousePosition.y-previousMousePosition.y;
		
		// The limit test uses the raw pixel delta. Only moving further past a limit sets the
		// restore flag, while moving back inward does not.
		if((DoesSurpassMaxY() && yCoord > 0)
		   || (DoesSurpassMinY() && yCoord < 0))
		{
			doRestoreValidPosition = true;
		}
		
		// Converts the pixel delta to world units, for example 100 px × 0.00535 ≈ 0.535.
		yCoord *= cameraToWorldTransform.y;
		
		// Uses world positions, measured against the position stored in MouseDown.
		if(isFirstMovementChangedSent == false)
		{
			if( Mathf.Abs(initialMovableTransformPosition.y - movableTransform.position.y) > movementOffset )
			{
				if (movementChanged != null)
					movementChanged (true);
				isFirstMovementChangedSent = true;
			}
		}
				
		Vector3 movement = new Vector3(0, yCoord * dragSpeed, 0);
		// Translate without a space argument moves along the transform's own local axes.
		movableTransform.Translate(movement);
		
		// find the momentum
		momentum.y = yCoord * 10 * Time.deltaTime;
		// Any nonzero drag marks the press as a drag, which stops MouseUp from forwarding the
		// release.
		if (momentum.y != 0) mouseDragged = true;
		
		if (momentum.y < 0) is_y_negative = true;
		else is_y_negative = false;
	}
	
	/// <summary>
	/// Same as the vertical version for X, except that the delta is scaled to world units before
	/// the limit test. The horizontal momentum is not multiplied by 10.
	/// </summary>
	private	void CalculateHorizontalMovement()
	{
		float xCoord = currentMousePosition.x-previousMousePosition.x;
		xCoord *= cameraToWorldTransform.x;
		
		if((DoesSurpassMaxX() && xCoord > 0)
		   || (DoesSurpassMinX() && xCoord < 0))
		{
			doRestoreValidPosition = true;
		}
		
		if(isFirstMovementChangedSent == false)
		{
			if( Mathf.Abs(initialMovableTransformPosition.x - movableTransform.position.x) > movementOffset )
			{
				if (movementChanged != null)
					movementChanged (true);
				isFirstMovementChangedSent = true;
			}
		}
		
		Vector3 movement = new Vector3 (xCoord * dragSpeed, 0, 0);
		movableTransform.Translate(movement);
		
		// find the momentum
		momentum.x = xCoord * Time.deltaTime;
		// Marks the press as a drag, as in the vertical case.
		if (momentum.x != 0) mouseDragged = true;
		
		if (momentum.x < 0) is_x_negative = true;
		else is_x_negative = false;
	}
	
	/// <summary>
	/// Editor-only visual aid: draws the minimum (white) and maximum (blue) Y limits as horizontal
	/// lines relative to this object. Each line is as long as the collider's X extent and starts
	/// half an extent left of the object.
	/// </summary>
	private void OnDrawGizmosSelected()
	{
		float z = movableTransform.position.z;

		// Draws white line at the minimum slider height
		Gizmos.color = Color.white;
		Vector3 minLineL = new Vector3(transform.position.x - transform.collider.bounds.extents.x / 2, transform.position.y + minimumPosition.y, z);
		Vector3 minLineR = new Vector3(minLineL.x + transform.collider.bounds.extents.x, minLineL.y, z);
		Gizmos.DrawLine(minLineL, minLineR);
		
		// Draws blue line at the maximum slider height
		Vector3 maxLineL = new Vector3(transform.position.x - transform.collider.bounds.extents.x / 2, transform.position.y + maximumPosition.y, z);
		Vector3 maxLineR = new Vector3(maxLineL.x + transform.collider.bounds.extents.x, maxLineL.y, z);
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(maxLineL, maxLineR);
	}
	
	/// <summary>
	/// Restores the limits saved in Start and puts the transform at the minimum corner, keeping its
	/// Z. It does not recompute the fractions or raise events.
	/// </summary>
	public void Reset()
	{
		minimumPosition = initialMinimumPosition;
		maximumPosition = initialMaximumPosition;
		movableTransform.localPosition = new Vector3(minimumPosition.x, minimumPosition.y, movableTransform.localPosition.z);
	}

	/// <summary>
	/// Asks the spring to move the transform to lastValidLocalPos. The restore flag is set to the
	/// inverse of the call's result.
	/// </summary>
	protected virtual void RestoreLastValidPosition()
	{
		springPosition.doInterruptCurrentSpring = false;
		bool isRestoreInProgress = springPosition.SpringToPosition(movableTransform, lastValidLocalPos, false);
		doRestoreValidPosition = (isRestoreInProgress == false);
	}

	/// <summary>
	/// Sets the spring's interrupt flag and clears the restore flag, so the idle branch stops
	/// restoring.
	/// </summary>
	protected virtual void InterruptPositioning()
	{
		springPosition.doInterruptCurrentSpring = true;
		doRestoreValidPosition = false;
	}
	/// <summary>
	/// These comparisons are strict, so a transform exactly on a limit counts as inside.
	/// </summary>
	protected virtual bool DoesSurpassMinX()
	{
		return movableTransform.localPosition.x < minimumPosition.x;
	}
	
	protected virtual bool DoesSurpassMaxX()
	{
		return movableTransform.localPosition.x > maximumPosition.x;
	}
	
	protected virtual bool DoesSurpassMinY()
	{
		return movableTransform.localPosition.y < minimumPosition.y;
	}
	
	protected virtual bool DoesSurpassMaxY()
	{
		return movableTransform.localPosition.y > maximumPosition.y;
	}
	/// <summary>
	/// Same fixed order and targets as CheckIfSurpassPositionLimits, but uses the offset tests and
	/// leaves requireUpdate to the caller.
	/// </summary>
	private bool CheckIfSurpassPositionLimitsWithOffset()
	{
		if (verticalMovementEnabled && DoesSurpassMinYOffset())
		{
			lastValidLocalPos = new Vector3(movableTransform.localPosition.x, minimumPosition.y, movableTransform.localPosition.z);
		}
		else if (verticalMovementEnabled && DoesSurpassMaxYOffset())
		{
			lastValidLocalPos = new Vector3(movableTransform.localPosition.x, maximumPosition.y, movableTransform.localPosition.z);
		}
		
		else if (horizontalMovementEnabled && DoesSurpassMinXOffset())
		{
			lastValidLocalPos = new Vector3(minimumPosition.x, movableTransform.localPosition.y, movableTransform.localPosition.z);
		}
		
		else if (horizontalMovementEnabled && DoesSurpassMaxXOffset())
		{
			lastValidLocalPos = new Vector3(maximumPosition.x, movableTransform.localPosition.y, movableTransform.localPosition.z);
		}
		else
			return false;
		
		return true;
	}
	/// <summary>
	/// With a positive offset, X triggers before the limit is reached (the band lies inside), while
	/// Y triggers only after the limit is passed by the offset (see the Y variants). With offset
	/// 0.5 and limits 0 to 10, X triggers below 0.5 and Y below −0.5.
	/// </summary>
	protected virtual bool DoesSurpassMinXOffset()
	{
		return movableTransform.localPosition.x < minimumPosition.x + positionLimitOffset;
	}
	
	protected virtual bool DoesSurpassMaxXOffset()
	{
		return movableTransform.localPosition.x > maximumPosition.x - positionLimitOffset;
	}
	
	protected virtual bool DoesSurpassMinYOffset()
	{
		bool result = movableTransform.localPosition.y < (minimumPosition.y - positionLimitOffset);
		return result;
	}
	
	protected virtual bool DoesSurpassMaxYOffset()
	{
		bool result = movableTransform.localPosition.y > (maximumPosition.y + positionLimitOffset);
		return result;
	}

	
	/// <summary>
	/// Checks all four limits whether or not each axis is enabled. The moveVector argument is not
	/// read.
	/// </summary>
	protected virtual bool IsOversteppingAnyPosLimits(Vector3 moveVector)
	{
		bool doOverstepPositionLimit = false;
		
		// Handle horizontal movement limits
		doOverstepPositionLimit = (DoesSurpassMaxX() || DoesSurpassMinX() || DoesSurpassMaxY() || DoesSurpassMinY());
		
		return doOverstepPositionLimit;
	}

	/// <summary>
	/// Ends the press. Flick and toss are checked while the press position is still stored, then
	/// the pressed state, drag flag and first-movement flag are cleared.
	/// </summary>
	protected virtual void MouseUp(TouchInfo touch)
	{
		// Reentrancy guard (see callCounter). An early return skips all of the cleanup below.
		if ( callCounter++ != 0) return;
		
		CheckFlick();
		CheckToss();
		mousePressed = false;

		// A release that never produced momentum counts as a tap and is sent to every collider the
		// pointer ray hits.
		if (tunnelMouseEvents && !mouseDragged)
		{
			Camera cam = 
				(TouchHandler.CurrentCamera==null) ? 
				Camera.main : 
				TouchHandler.CurrentCamera;

			// RaycastAll returns every hit along the ray, possibly including this slider's own
			// collider, and each one gets OnSliderMouseUp if it has that method.
			RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition));
			foreach (RaycastHit hit in hits)
				hit.collider.gameObject.SendMessage("OnSliderMouseUp", null, SendMessageOptions.DontRequireReceiver);
		}

		mouseDragged = false;
		callCounter = 0;
		
		// Lets movementChanged(true) be sent again on the next press.
		isFirstMovementChangedSent = false;
	}
	
	/// <summary>
	/// Starts a press: stores the transform's world position for flick, toss and threshold checks,
	/// sets the pressed state and forces an update.
	/// </summary>
	protected virtual void MouseDown(TouchInfo touch)
	{
		// Stored before the guard, so it is recorded even when the rest of the handler is skipped.
		initialMovableTransformPosition = movableTransform.position;
		
		if (callCounter++ != 0) return;
		
		mousePressed = true;
		// Previous and current readings are equal, so the first pressed frame has a zero delta and
		// does not jump.
		previousMousePosition.x = Input.mousePosition.x;
		previousMousePosition.y = Input.mousePosition.y;
		currentMousePosition.x = Input.mousePosition.x;
		currentMousePosition.y= Input.mousePosition.y;
		
		requireUpdate = true;
		callCounter = 0;
	}

	protected void OnMovementChanged(bool isMoving)
	{
		if (movementChanged != null)
			movementChanged (isMoving);
	}
	
	
	/// <summary>
	/// Each enabled axis is tested on its own, so a diagonal release can raise two flicks. For
	/// example, with flickMagnitude 1, moving X from 2 to 1.6 raises RightLeft, while no movement
	/// raises nothing.
	/// </summary>
	private void CheckFlick()
	{
		if (horizontalMovementEnabled)
		{
			if (initialMovableTransformPosition.x > movableTransform.position.x)
			{
				if (Mathf.Abs(initialMovableTransformPosition.x - movableTransform.position.x) < flickMagnitude)
				{
					OnFlick(MovementType.RightLeft);
				}
			}
			else if (initialMovableTransformPosition.x < movableTransform.position.x)
			{
				if (Mathf.Abs(movableTransform.position.x - initialMovableTransformPosition.x) < flickMagnitude)
				{
					OnFlick (MovementType.LeftRight);
				}
			}
		}
		
		if (verticalMovementEnabled)
		{
			if (initialMovableTransformPosition.y > movableTransform.position.y)
			{
				if (Mathf.Abs(initialMovableTransformPosition.y - movableTransform.position.y) < flickMagnitude)
				{
					OnFlick(MovementType.TopBottom);
				}
			}
			else if (initialMovableTransformPosition.y < movableTransform.position.y)
			{
				if (Mathf.Abs(movableTransform.position.y - initialMovableTransformPosition.y) < flickMagnitude)
				{
					OnFlick(MovementType.BottomTop);
				}
			}
		}
	}

	/// <summary>
	/// Override point. The default simply raises onFlick.
	/// </summary>
	protected virtual void OnFlick(MovementType movementType)
	{
		InvokeOnFlick(movementType);
	}
	
	private void InvokeOnFlick(MovementType movementType)
	{
		if (onFlick != null)
			onFlick (movementType);
	}
	
	/*---------------------------------------------------------------------- TOSSING ---------------------------------------------------------------------*/
	
	private void CheckToss()
	{
		// Mirrors CheckFlick with the opposite threshold. With tossMagnitude 5, moving Y from 0 to
		// −6 raises TopBottom, and both axes can fire.
		if (horizontalMovementEnabled)
		{
			if (initialMovableTransformPosition.x > movableTransform.position.x)
			{
				if (Mathf.Abs(initialMovableTransformPosition.x - movableTransform.position.x) >= tossMagnitude)
				{
					OnToss(MovementType.RightLeft);
				}
			}
			else if (initialMovableTransformPosition.x < movableTransform.position.x)
			{
				if (Mathf.Abs(movableTransform.position.x - initialMovableTransformPosition.x) >= tossMagnitude)
				{
					OnToss (MovementType.LeftRight);
				}
			}
		}
		
		if (verticalMovementEnabled)
		{
			if (initialMovableTransformPosition.y > movableTransform.position.y)
			{
				if (Mathf.Abs(initialMovableTransformPosition.y - movableTransform.position.y) >= tossMagnitude)
				{
					OnToss(MovementType.TopBottom);
				}
			}
			else if (initialMovableTransformPosition.y < movableTransform.position.y)
			{
				if (Mathf.Abs(movableTransform.position.y - initialMovableTransformPosition.y) >= tossMagnitude)
				{
					OnToss(MovementType.BottomTop);
				}
			}
		}
	}
	
	protected virtual void OnToss(MovementType movementType)
	{
		InvokeOnToss(movementType);
	}
	
	private void InvokeOnToss(MovementType movementType)
	{
		if (onToss != null)
			onToss (movementType);
	}
	/*---------------------------------------------------------------------- end of TOSSING ---------------------------------------------------------------------*/
	
	public void forceRefresh()
	{
		// Makes the next Update run a full pass, which recomputes the fractions, raises
		// OnPositionChanged and updates the arrows.
		requireUpdate = true;
	}
	
	/// <summary>
	/// Pulls each momentum component toward zero by mitigation × deltaTime and stops it at zero
	/// instead of crossing. For example, 0.5 with mitigation 3 at 0.02 s per frame becomes 0.44,
	/// and reaches zero after 9 frames.
	/// </summary>
	private void mitigateMomentum()
	{
		if (is_x_negative == false)
		{
			momentum.x -= mitigation.x * Time.deltaTime;
			if(momentum.x < 0)
				momentum.x = 0;
		}
		else
		{
			momentum.x += mitigation.x * Time.deltaTime;
			if(momentum.x > 0)
				momentum.x = 0;
		}
		
		if(is_y_negative == false)
		{
			momentum.y -= mitigation.y * Time.deltaTime;
			if(momentum.y < 0)
				momentum.y = 0;
		}
		else
		{
			momentum.y += mitigation.y * Time.deltaTime;
			if(momentum.y > 0)
				momentum.y = 0;
		}
		// Leaves updating on until every enabled axis has come to rest.
		requireUpdate = IsMomentumZero() == false; // If momentum is zero, require no update on next Update() frame
	}
	
	/// <summary>
	/// Converts local position to a fraction per enabled axis. For example, Y limits −2 to 2 with y
	/// = 1 give 0.75.
	/// </summary>
	private void calculateSliderPosition()
	{
		if (horizontalMovementEnabled)
		{
			horizontalPosition = (movableTransform.localPosition.x-minimumPosition.x)/(maximumPosition.x-minimumPosition.x);
		}
		if (verticalMovementEnabled)
		{
			verticalPosition = (movableTransform.localPosition.y-minimumPosition.y)/(maximumPosition.y-minimumPosition.y);
		}
		
		// Trigger any events depending on slider position
		if (OnPositionChanged != null)
			OnPositionChanged(this);
		HandlePositionMarkers();
	}
	
	/// <summary>
	/// Turns every arrow on or off, then reapplies the position-based rules, which may switch some
	/// back on.
	/// </summary>
	public void EnablePositionMarkers(bool doEnable)
	{
		endPositionMarker.EnableVerticalArrows(doEnable, doEnable);
		endPositionMarker.EnableHorizontalArrows(doEnable,doEnable);
		HandlePositionMarkers();
	}
	
	/// <summary>
	/// Shows arrows by position, skipping an axis that is disabled or has equal limits, or when
	/// CanMove is false. EndPositionOffset widens the zone near each limit that counts as being at
	/// the edge.
	/// </summary>
	public void HandlePositionMarkers()
	{
		if(endPositionMarker == null) return;
		
		// Handle end position markers
		if (CanMove && verticalMovementEnabled && minimumPosition.y != maximumPosition.y)
		{
			// Near the top only the down arrow shows, near the bottom only the up arrow, and both
			// show in between.
			if (movableTransform.localPosition.y >= maximumPosition.y - endPositionMarker.EndPositionOffset)
				endPositionMarker.EnableVerticalArrows(false, true); 						// Down Arrow on, Up Arrow off
			
			else if (movableTransform.localPosition.y <= minimumPosition.y + endPositionMarker.EndPositionOffset)
				endPositionMarker.EnableVerticalArrows(true, false);						// Up Arrow on, Down Arrow off
			
			else
				endPositionMarker.EnableVerticalArrows(true, true); // Up Arrow on, Down Arrow on
		}
		// Near the maximum only the left arrow shows, near the minimum only the right arrow, and
		// neither shows in between.
		if (CanMove && horizontalMovementEnabled && minimumPosition.x != maximumPosition.x)
		{
			if (movableTransform.localPosition.x >= maximumPosition.x - endPositionMarker.EndPositionOffset)
				endPositionMarker.EnableHorizontalArrows(true, false); 						// Left Arrow on, Right Arrow off
			
			else if (movableTransform.localPosition.x <= minimumPosition.x + endPositionMarker.EndPositionOffset)
				endPositionMarker.EnableHorizontalArrows(false, true);
			
			else
				endPositionMarker.EnableHorizontalArrows(false, false);
		}
	}
	
	/// <summary>
	/// Inverse of calculateSliderPosition. For example, X limits 0 to 4 with fraction 0.25 put the
	/// transform at x = 1. Disabled axes keep their current coordinate.
	/// </summary>
	private void moveSliderIntoPosition()
	{
		float x = movableTransform.localPosition.x;
		float y = movableTransform.localPosition.y;
		
		if (horizontalMovementEnabled)
		{
			x = minimumPosition.x + (maximumPosition.x-minimumPosition.x)*(horizontalPosition);
		}
		
		if (verticalMovementEnabled)
		{
			y = minimumPosition.y + (maximumPosition.y-minimumPosition.y)*(verticalPosition);
		}
		movableTransform.localPosition = new Vector3(x, y, movableTransform.localPosition.z);
		
		// Trigger any events depending on slider position
		if (OnPositionChanged != null)
			OnPositionChanged(this);
	}
	
	/// <summary>
	/// Because the squared length is compared, a vector of length 0.2 (squared 0.04) counts as
	/// zero.
	/// </summary>
	private bool isVectorEqualsZero(Vector3 vec)
	{
		if (vec.sqrMagnitude < EPSILON)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Clamps the transform onto each limit it crosses, one coordinate at a time, without a spring
	/// or events.
	/// </summary>
	private void RestrictMovableTransformBetweenLimits()
	{
		if(DoesSurpassMinX())
			movableTransform.localPosition = new Vector3(minimumPosition.x, movableTransform.localPosition.y, movableTransform.localPosition.z);
		if(DoesSurpassMaxX())
			movableTransform.localPosition = new Vector3(maximumPosition.x, movableTransform.localPosition.y, movableTransform.localPosition.z);
		if(DoesSurpassMinY())
			movableTransform.localPosition = new Vector3(movableTransform.localPosition.x, minimumPosition.y, movableTransform.localPosition.z);
		if(DoesSurpassMaxY())
			movableTransform.localPosition = new Vector3(movableTransform.localPosition.x, maximumPosition.y, movableTransform.localPosition.z);
	}
	#endregion
}
