/*
 * Extends the draggable slider so that one of its items is picked as the active item, enlarged,
 * optionally given a particle effect, and sprung into the center along one axis. On release,
 * MouseUp either keeps the item that OnFlick chose or picks the item nearest the center.
 * HandleActiveObjectChange then shrinks the old item back, scales up the new one, raises
 * activeChanged and sets a spring target that Update follows each frame. The order of items along
 * X and Y is cached in sorted lists, which are rebuilt lazily after Items is replaced. When the
 * slider overshoots its limits, RestoreLastValidPosition makes an item near the crossed edge
 * active.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class HighlightingSlider : DraggableSlider
{
	/// <summary>
	/// Inspector settings for how the active item is picked and shown: the center mode chooses the
	/// axis, and whether the camera's screen middle or this object's collider bounds give the
	/// center; the offsets shift that center.
	/// </summary>
	[Serializable]
	public class Highlighter
	{
		/// <summary>
		/// With None, FindActiveObject returns null and MoveActiveToCenter moves nothing, so a
		/// release selects no item.
		/// </summary>
		public enum CenterCalculationMode
		{
			None,
			HorizontalScreenCentered,
			HorizontalBoundsCentered,
			VerticalScreenCentered,
			VerticalBoundsCentered,
		}

		/// <summary>
		/// Read only in the screen-centered modes, which need it assigned.
		/// </summary>
		public Camera centerCalculatorCamera;
		/// <summary>
		/// Factor applied to the item's current scale, so 1.1 grows a scale of 2 toward 2.2.
		/// </summary>
		public float scaleValue = 1.1f;
		public bool playScalingAnimation = true;
		/// <summary>
		/// Seconds for each scale animation, and also the wait before
		/// WaitOutAnimAndSendFinishedEvent reports the finished movement.
		/// </summary>
		public float animationTime = 1f;
		public bool useParticleForHighlighting;
		public CenterCalculationMode centerCalculationMode;
		public float horizontalAlignOffset;
		public float verticalAlignOffset;
	}

	public delegate void ActiveObjectChangedEventHandler( GameObject activeObject );
	/// <summary>
	/// Raised from HandleActiveObjectChange with the new item, after the scaling animations start
	/// and before recentering begins.
	/// </summary>
	public event ActiveObjectChangedEventHandler activeChanged;

	public Highlighter highlighter = new Highlighter();

	[NonSerialized]
	public List< GameObject > items = new List< GameObject >();

	[NonSerialized]
	public GameObject activeItem;

	/// <summary>
	/// Item last highlighted; MouseUp compares against it to decide whether a change needs
	/// handling, and it is the item that gets scaled back to normal.
	/// </summary>
	[NonSerialized]
	private GameObject previousActiveObject;
	/// <summary>
	/// Set only while MoveActiveToVerticalCenter steps to a neighbour, so the nested call cannot
	/// step straight back to the item it came from.
	/// </summary>
	private GameObject steppedFromItem;

	public List< GameObject > Items
	{
		get
		{
			return items;
		}
		// Replacing the list marks both sorted caches stale; editing the list in place or moving
		// items does not, so RefreshSortedLists is needed in those cases.
		set
		{
			items = value;
			doRefreshXSortedItems = true;
			doRefreshYSortedItems = true;
		}
	}

	/// <summary>
	/// True while WaitOutAnimAndSendFinishedEvent runs, so MouseUp does not start a second copy.
	/// </summary>
	private bool isWaitingForAnimFinish = false;
	/// <summary>
	/// Set by a new press or an interrupt to stop the pending coroutine from sending the finished
	/// movement event.
	/// </summary>
	private bool doInterruptFinish = false;

	/// <summary>
	/// How many items in from the crossed edge GetTresholdItem picks on overshoot; an out-of-range
	/// value falls back to the edge item.
	/// </summary>
	public int restoreValidPositionItemOffset;
	public enum SliderTreshold
	{
		HorizontalMin,
		HorizontalMax,
		VerticalMin,
		VerticalMax
	}

	/// <summary>
	/// The first item made active fixes normalObjectScale, which is then used for every item being
	/// unhighlighted, so all items are treated as sharing one base scale.
	/// </summary>
	private bool isNormalObjectScaleSet = false;

	private Vector3 normalObjectScale;

	/// <summary>
	/// Last accepted spring target; vertical centering falls back to it when a target would cross a
	/// limit and there is no neighbour to step to.
	/// </summary>
	private Vector3 previousValidPosition;

	/// <summary>
	/// While true, Update springs the movable transform toward centerTargetPos; it is cleared once
	/// the spring reports arrival.
	/// </summary>
	private bool doPositionToCenter = false;
	private Vector3 centerTargetPos;

	/// <summary>
	/// Cache of each item's emitter; a null entry records that none was found, so the child search
	/// runs once per object.
	/// </summary>
	[NonSerialized]
	public Dictionary< GameObject, ParticleEmitter > itemsWithParticles = new Dictionary<GameObject, ParticleEmitter>();

	/// <summary>
	/// Set by OnFlick so that the next MouseUp keeps the item the flick chose instead of searching
	/// for the centered one.
	/// </summary>
	private bool wasLastMovementFlick = false;

	private bool doRefreshXSortedItems = true;
	private bool doRefreshYSortedItems = true;

	private List< Transform > itemsYSorted = new List< Transform >();
	/// <summary>
	/// Items ordered by world Y ascending, captured when rebuilt, so later movement does not
	/// reorder the list until it is refreshed.
	/// </summary>
	private List< Transform > ItemsYSorted
	{
		get
		{
			if ( doRefreshYSortedItems )
			{
				itemsYSorted = Items.OrderBy( i => i.transform.position.y ).Select( i => i.transform ).ToList();
				doRefreshYSortedItems = false;
			}
			return itemsYSorted;
		}
	}

	private List< Transform > itemsXSorted = new List< Transform >();
	/// <summary>
	/// Items ordered by world X ascending, with the same lazy rebuild as the Y list.
	/// </summary>
	private List< Transform > ItemsXSorted
	{
		get
		{
			if ( doRefreshXSortedItems )
			{
				itemsXSorted = Items.OrderBy( i => i.transform.position.x ).Select( i => i.transform ).ToList();
				doRefreshXSortedItems = false;
			}
			return itemsXSorted;
		}
	}

	/// <summary>
	/// Seeds the fallback position with the start position, so a clamp that happens before any
	/// centering returns here.
	/// </summary>
	public void Awake()
	{
		previousValidPosition = movableTransform.position;
	}

	private void Update()
	{
		base.Update();

		// Keeps springing while the spring returns false, and mirrors the flag into
		// isRestoringLastPosition so RestoreLastValidPosition does not start while centering is
		// under way.
		if ( doPositionToCenter )
		{
			doPositionToCenter = !springPosition.SpringToPosition( movableTransform.transform, centerTargetPos, true );
			isRestoringLastPosition = doPositionToCenter;
		}
	}

	protected override void MouseDown( TouchInfo touch )
	{
		//reset the previously modified drag speed
		if ( dragSpeed != initialDragSpeed )
		{
			dragSpeed = initialDragSpeed;
		}

		base.MouseDown ( touch );
		// A press after the first movement event cancels the finished event that a running
		// coroutine would still send.
		if ( isFirstMovementChangedSent )
		{
			doInterruptFinish = true;
		}
	}

	/// <summary>
	/// Steps to one neighbour in sorted order instead of choosing by distance. With items at x 0, 5
	/// and 10 and the item at 5 active, RightLeft selects 10 and LeftRight selects 0; at either end
	/// nothing changes. BottomTop moves to the lower-Y neighbour and TopBottom to the higher-Y one.
	/// </summary>
	protected override void OnFlick( MovementType movementType )
	{
		base.OnFlick (movementType);

		wasLastMovementFlick = true;

		// The flick flag is already set, so MouseUp will skip the center search as well.
		if ( activeItem == null )
		{
			return;
		}

		switch ( movementType )
		{
			case MovementType.RightLeft:
				if ( ItemsXSorted.IndexOf( activeItem.transform ) +1 < ItemsXSorted.Count )
					activeItem = ItemsXSorted.ElementAt( ItemsXSorted.IndexOf( activeItem.transform )+1 ).gameObject;
				break;
			case MovementType.LeftRight:
				if ( ItemsXSorted.IndexOf( activeItem.transform ) > 0 )
					activeItem = ItemsXSorted.ElementAt( ItemsXSorted.IndexOf( activeItem.transform )-1 ).gameObject;
				break;
			case MovementType.BottomTop:
				if ( ItemsYSorted.IndexOf( activeItem.transform ) > 0 )
					activeItem = ItemsYSorted.ElementAt( ItemsYSorted.IndexOf( activeItem.transform )-1 ).gameObject;
				break;
			case MovementType.TopBottom:
				if ( ItemsYSorted.IndexOf( activeItem.transform ) +1 < ItemsYSorted.Count )
					activeItem = ItemsYSorted.ElementAt( ItemsYSorted.IndexOf( activeItem.transform )+1 ).gameObject;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Speeds up the drag by tossSpeedMultiplier; the next MouseDown restores initialDragSpeed.
	/// </summary>
	protected override void OnToss( MovementType movementType )
	{
		dragSpeed = dragSpeed * tossSpeedMultiplier;
	}

	/// <summary>
	/// Settles the slider after a release: it resolves the active item, handles any change, then
	/// starts the coroutine that recenters and reports the finished movement.
	/// </summary>
	protected override void MouseUp( TouchInfo t )
	{
		base.MouseUp (t);

		if ( !wasLastMovementFlick )
		{
			activeItem = FindActiveObject();
		}

		if ( activeItem == null )
		{
			return;
		}

		// The first item resolved here fixes the normal scale used later to shrink items back.
		if ( !isNormalObjectScaleSet )
		{
			isNormalObjectScaleSet = true;
			normalObjectScale = activeItem.transform.localScale;
		}

		if ( activeItem != previousActiveObject )
		{
			HandleActiveObjectChange();
		}

		// Coroutines cannot be started on an inactive object, hence the active check.
		if ( !isWaitingForAnimFinish && gameObject.active )
		{
			StartCoroutine ( WaitOutAnimAndSendFinishedEvent() );
		}

		wasLastMovementFlick = false;
	}

	/// <summary>
	/// Order matters here. The previous item is read before previousActiveObject is overwritten,
	/// and listeners see the new item before centering starts. With scaleValue 1.1, a new item at
	/// scale 1 grows toward 1.1 while the old item heads back to normalObjectScale.
	/// </summary>
	private void HandleActiveObjectChange()
	{
		if ( previousActiveObject != null )
		{
			if ( highlighter.useParticleForHighlighting )
			{
				HandleParticle( previousActiveObject, false );
			}

			if ( highlighter.playScalingAnimation )
			{
				StartCoroutine( previousActiveObject.transform.ScaleOverTime( normalObjectScale, highlighter.animationTime ));
			}
		}

		if ( highlighter.playScalingAnimation )
		{
			// Because the target multiplies the current scale, an item still mid-animation grows
			// from where it is, not from normalObjectScale.
			Vector3 newScale = new Vector3( activeItem.transform.localScale.x * highlighter.scaleValue, activeItem.transform.localScale.y * highlighter.scaleValue, activeItem.transform.localScale.z * highlighter.scaleValue );
			StartCoroutine( activeItem.transform.ScaleOverTime( newScale, highlighter.animationTime ));
		}

		previousActiveObject = activeItem;

		if ( activeChanged != null )
		{
			activeChanged( activeItem );
		}

		// In vertical modes this can change activeItem again by stepping to a neighbour, so the
		// particle below goes to whichever item ends up active.
		MoveActiveToCenter();

		if ( highlighter.useParticleForHighlighting )
		{
			HandleParticle( activeItem, true );
		}
	}

	private GameObject FindActiveObject()
	{
		GameObject activeObject = null;
		switch ( highlighter.centerCalculationMode )
		{
			case Highlighter.CenterCalculationMode.HorizontalScreenCentered:
			case Highlighter.CenterCalculationMode.HorizontalBoundsCentered:
				activeObject = FindObjectInCenterHorizontal();
				break;

			case Highlighter.CenterCalculationMode.VerticalScreenCentered:
			case Highlighter.CenterCalculationMode.VerticalBoundsCentered:
				activeObject = FindObjectInCenterVertical();
				break;
		}

		return activeObject;
	}

	/// <summary>
	/// Linear scan for the item with the smallest absolute X gap to the center plus offset. With
	/// the screen middle at 0, offset 0 and items at -3, 1 and 4, the gaps are 3, 1 and 4, so the
	/// item at 1 wins. Ties keep the earlier item in Items, and an empty list gives null.
	/// </summary>
	private GameObject FindObjectInCenterHorizontal()
	{
		GameObject centerItem = null;
		float valueToCheckAgainst = float.MaxValue;
		foreach ( GameObject item in Items )
		{
			float comperableValue = 0f;

			if ( highlighter.centerCalculationMode == Highlighter.CenterCalculationMode.HorizontalScreenCentered )
			{
					comperableValue = Mathf.Abs( highlighter.centerCalculatorCamera.GetScreenWorldMiddle().x - item.transform.position.x +
					                                                                       highlighter.horizontalAlignOffset );
			}
			else if ( highlighter.centerCalculationMode == Highlighter.CenterCalculationMode.HorizontalBoundsCentered )
			{
				// Bounds mode measures against this object's own collider center, so the slider
				// needs a collider.
				comperableValue = Mathf.Abs( collider.bounds.center.x - item.transform.position.x + highlighter.horizontalAlignOffset );
			}

			if ( centerItem == null || comperableValue < valueToCheckAgainst )
			{
				valueToCheckAgainst = comperableValue;
				centerItem = item;
			}
		}

		return centerItem;
	}

	/// <summary>
	/// Same scan along Y, using verticalAlignOffset.
	/// </summary>
	private GameObject FindObjectInCenterVertical()
	{
		GameObject centerItem = null;
		float valueToCheckAgainst = float.MaxValue;
		foreach ( GameObject item in Items )
		{
			float comperableValue = 0f;
			if ( highlighter.centerCalculationMode == Highlighter.CenterCalculationMode.VerticalScreenCentered )
			{
				comperableValue = Mathf.Abs( highlighter.centerCalculatorCamera.GetScreenWorldMiddle().y - item.transform.position.y +
				                                                                       highlighter.verticalAlignOffset );
			}
			else if ( highlighter.centerCalculationMode == Highlighter.CenterCalculationMode.VerticalBoundsCentered )
			{
				comperableValue = Mathf.Abs( collider.bounds.center.y - item.transform.position.y + highlighter.verticalAlignOffset );
			}

			if ( centerItem == null || comperableValue < valueToCheckAgainst )
			{
				valueToCheckAgainst = comperableValue;
				centerItem = item;
			}
		}

		return centerItem;
	}

	public void MoveActiveToCenter()
	{
		switch ( highlighter.centerCalculationMode )
		{
			case Highlighter.CenterCalculationMode.HorizontalScreenCentered:
			case Highlighter.CenterCalculationMode.HorizontalBoundsCentered:
				MoveActiveToHorizontalCenter();
				break;

			case Highlighter.CenterCalculationMode.VerticalScreenCentered:
			case Highlighter.CenterCalculationMode.VerticalBoundsCentered:
				MoveActiveToVerticalCenter();
				break;
		}
	}

	/// <summary>
	/// Works out how far the movable transform must shift so the active item lands on the center
	/// plus offset, and hands that target to the spring in Update. With the center at 0, offset 0
	/// and the item at 3, the distance is 3; it becomes -3 because the center lies left of the
	/// item, so a slider at x 10 targets 7.
	/// </summary>
	private void MoveActiveToHorizontalCenter()
	{
		Vector3 candidateCenterPoint = new Vector3();
		float distance = 0f;

		if ( highlighter.centerCalculationMode == Highlighter.CenterCalculationMode.HorizontalScreenCentered )
		{
			candidateCenterPoint = new Vector3( highlighter.centerCalculatorCamera.GetScreenWorldMiddle().x +
			                                                highlighter.horizontalAlignOffset, activeItem.transform.position.y, activeItem.transform.position.z );
			distance = Mathf.Abs( ( highlighter.centerCalculatorCamera.GetScreenWorldMiddle().x + highlighter.horizontalAlignOffset ) - activeItem.transform.position.x );
		}
		else if ( highlighter.centerCalculationMode == Highlighter.CenterCalculationMode.HorizontalBoundsCentered )
		{
			candidateCenterPoint = new Vector3( collider.bounds.center.x + highlighter.horizontalAlignOffset , activeItem.transform.position.y, activeItem.transform.position.z );
			distance = Mathf.Abs( collider.bounds.center.x + highlighter.horizontalAlignOffset - activeItem.transform.position.x );
		}

		if ( candidateCenterPoint.x < activeItem.transform.position.x )
		{
			distance *= -1;
		}

		Vector3 targetPos = new Vector3 ( movableTransform.transform.position.x + distance, movableTransform.transform.position.y, movableTransform.transform.position.z );
		centerTargetPos = targetPos;
		doPositionToCenter = true;

		// Horizontal targets are stored without a limit check; overshoot is left to
		// RestoreLastValidPosition.
		previousValidPosition = targetPos;

	}

	/// <summary>
	/// Works like the horizontal version, except that a target past the vertical limits is not
	/// accepted. Instead it steps the active item one place along the Y order and recurses through
	/// HandleActiveObjectChange, or falls back to previousValidPosition.
	/// </summary>
	private void MoveActiveToVerticalCenter()
	{
		Vector3 candidateCenterPoint = new Vector3();
		float distance = 0f;

		if ( highlighter.centerCalculationMode == Highlighter.CenterCalculationMode.VerticalScreenCentered )
		{
			candidateCenterPoint = new Vector3( activeItem.transform.position.x, highlighter.centerCalculatorCamera.GetScreenWorldMiddle().y +
			                                   highlighter.verticalAlignOffset, activeItem.transform.position.z );
			distance = Mathf.Abs( ( highlighter.centerCalculatorCamera.GetScreenWorldMiddle().y + highlighter.verticalAlignOffset ) - activeItem.transform.position.y );
		}
		else if ( highlighter.centerCalculationMode == Highlighter.CenterCalculationMode.VerticalBoundsCentered )
		{
			candidateCenterPoint = new Vector3( activeItem.transform.position.x , collider.bounds.center.y + highlighter.verticalAlignOffset, activeItem.transform.position.z );
			distance = Mathf.Abs( collider.bounds.center.y + highlighter.verticalAlignOffset - activeItem.transform.position.y );
		}

		if ( candidateCenterPoint.y < activeItem.transform.position.y )
		{
			distance *= -1;
		}

		Vector3 targetPos = new Vector3 ( movableTransform.transform.position.x, movableTransform.transform.position.y + distance, movableTransform.transform.position.z );

		// Below the lower limit, the lower-Y neighbour becomes active. steppedFromItem stops that
		// neighbour's own check from stepping back, and the early return leaves the spring target
		// to the nested call.
		if ( targetPos.y < minimumPosition.y + highlighter.verticalAlignOffset )
		{
			int activeObjectIndex = ItemsYSorted.IndexOf( activeItem.transform );
			if ( activeObjectIndex != 0 && ItemsYSorted.ElementAt( activeObjectIndex-1 ).gameObject != steppedFromItem )
			{
				steppedFromItem = activeItem;
				activeItem = ItemsYSorted.ElementAt( activeObjectIndex-1 ).gameObject;
				HandleActiveObjectChange();
				steppedFromItem = null;
				return;

			}
			else
			{
				// There is no neighbour to move to, or it is the item just left, so the slider
				// goes back to its last accepted target.
				targetPos = previousValidPosition;
			}

		}
		else if ( targetPos.y > maximumPosition.y - highlighter.verticalAlignOffset )
		{
			// Mirror case above the upper limit, stepping to the higher-Y neighbour.
			int activeObjectIndex = ItemsYSorted.IndexOf( activeItem.transform );
			if ( activeObjectIndex + 1 < ItemsYSorted.Count && ItemsYSorted.ElementAt( activeObjectIndex+1 ).gameObject != steppedFromItem )
			{
				steppedFromItem = activeItem;
				activeItem = ItemsYSorted.ElementAt( activeObjectIndex+1 ).gameObject;
				HandleActiveObjectChange();
				steppedFromItem = null;
				return;

			}
			else
			{
				targetPos = previousValidPosition;
			}
		}

		centerTargetPos = targetPos;
		doPositionToCenter = true;

		previousValidPosition = targetPos;
	}

	/// <summary>
	/// Called on overshoot; instead of springing straight back, it makes an item near the crossed
	/// edge active, which recenters on that item. Horizontal limits are checked first, so vertical
	/// limits apply only when horizontal movement is off.
	/// </summary>
	protected override void RestoreLastValidPosition ()
	{
		// Skipped while a centering spring or a restore is already running.
		if ( isRestoringLastPosition )
		{
			return;
		}

		isRestoringLastPosition = true;

		GameObject activeObjectToRestore = null;

		doRestoreValidPosition = false;

		if ( horizontalMovementEnabled )
		{
			if ( DoesSurpassMinX() )
			{
				activeObjectToRestore = GetTresholdItem( SliderTreshold.HorizontalMin, restoreValidPositionItemOffset );
			}
			else if ( DoesSurpassMaxX() )
			{
				activeObjectToRestore = GetTresholdItem( SliderTreshold.HorizontalMax, restoreValidPositionItemOffset );
			}
		}
		else if ( verticalMovementEnabled )
		{
			if ( DoesSurpassMinY() )
			{
				activeObjectToRestore = GetTresholdItem( SliderTreshold.VerticalMin, restoreValidPositionItemOffset );
			}
			else if ( DoesSurpassMaxY() )
			{
				activeObjectToRestore = GetTresholdItem( SliderTreshold.VerticalMax, restoreValidPositionItemOffset );
			}
		}

		// No limit was crossed, so no item is selected.
		if ( activeObjectToRestore == null )
		{
			return;
		}
		// SetActiveItem returns early when this item is already active, so no recentering happens
		// in that case.
		SetActiveItem( items.IndexOf( activeObjectToRestore ));
	}

	/// <summary>
	/// Picks the item that lies offset places in from an edge of the sorted order. HorizontalMin
	/// counts from the lowest X and HorizontalMax from the highest; VerticalMin counts from the
	/// highest Y and VerticalMax from the lowest. With five items and offset 1, HorizontalMin gives
	/// index 1 and HorizontalMax index 3; an offset past either end falls back to the edge item.
	/// </summary>
	private GameObject GetTresholdItem ( SliderTreshold tresholdType, int offset )
	{
		Transform itemToRestore = null;

		switch ( tresholdType )
		{
			case SliderTreshold.HorizontalMin:
				itemToRestore = ItemsXSorted.ElementAtOrDefault( 0 + offset);
				if ( itemToRestore == null )
				{
					itemToRestore = ItemsXSorted.First();
				}
				break;

			case SliderTreshold.HorizontalMax:
				itemToRestore =  ItemsXSorted.ElementAtOrDefault( ItemsXSorted.Count - 1 - offset);
				if ( itemToRestore == null )
				{
					itemToRestore = ItemsXSorted.Last();
				}
				break;

			case SliderTreshold.VerticalMin:
				itemToRestore = ItemsYSorted.ElementAtOrDefault( ItemsYSorted.Count - 1 - offset);
				if ( itemToRestore == null )
				{
					itemToRestore = ItemsYSorted.Last();
				}
				break;

			case SliderTreshold.VerticalMax:
				itemToRestore = ItemsYSorted.ElementAtOrDefault( 0+ offset );
				if ( itemToRestore == null )
				{
					itemToRestore = ItemsYSorted.First();
				}
				break;
		}

		return itemToRestore.gameObject;
	}

	/// <summary>
	/// Public entry point for other objects to stop the current centering spring.
	/// </summary>
	public void InterruptSliderPositioning()
	{
		InterruptPositioning();
	}

	/// <summary>
	/// Stops the spring and cancels any pending finished event; clearing isWaitingForAnimFinish
	/// lets the next MouseUp start a fresh coroutine while the old one is still waiting.
	/// </summary>
	protected override void InterruptPositioning ()
	{
		springPosition.doInterruptCurrentSpring = true;

		isWaitingForAnimFinish = false;
		doInterruptFinish = true;
	}

	/// <summary>
	/// An index past the end falls back to the first item if there is one; otherwise it logs and
	/// returns. Choosing the item that is already active does nothing, including recentering.
	/// </summary>
	public void SetActiveItem ( int index )
	{
		if ( Items.Count <= index )
		{
			if ( Items.Count > 0 )
			{
				Debug.LogError("Failed to set the active object on the slider: selecting the first element.");
				index = 0;
			}
			else
			{
				Debug.LogError("Failed to set the active object on the slider: the given active object index, '"+index+"' was out of range of '"+Items.Count+"'.");
				return;
			}
		}
		if ( activeItem == Items[index] )
		{
			return;
		}
		activeItem = Items[ index ];

		// Same first-use scale capture as in MouseUp, for items selected from code before any
		// release.
		if ( !isNormalObjectScaleSet )
		{
			isNormalObjectScaleSet = true;
			normalObjectScale = activeItem.transform.localScale;
		}

		HandleActiveObjectChange();
	}

	/// <summary>
	/// Rebuilds both orders at once from current positions; this is needed after items move or the
	/// list is edited in place.
	/// </summary>
	public void RefreshSortedLists()
	{
		itemsYSorted = Items.OrderBy( i => i.transform.position.y ).Select( i => i.transform ).ToList();
		itemsXSorted = Items.OrderBy( i => i.transform.position.x ).Select( i => i.transform ).ToList();
	}

	/// <summary>
	/// Recenters, waits animationTime seconds, then sends the finished movement event unless a
	/// press or an interrupt set doInterruptFinish in the meantime.
	/// </summary>
	private IEnumerator WaitOutAnimAndSendFinishedEvent()
	{
		isWaitingForAnimFinish = true;
		doInterruptFinish = false;
		MoveActiveToCenter();
		yield return new WaitForSeconds( highlighter.animationTime );

		if ( !doInterruptFinish )
		{
			OnMovementChanged( false );
		}

		isWaitingForAnimFinish = false;
	}

	/// <summary>
	/// On activation, shows the emitter and fires one immediate Emit so particles appear at once,
	/// then keeps emitting; on deactivation, hides it and stops emission. Items without an emitter
	/// are ignored.
	/// </summary>
	private void HandleParticle( GameObject obj, bool activate )
	{
		ParticleEmitter particle = TryGetParticleOfObject( obj );

		if ( particle != null )
		{
			particle.renderer.enabled = activate;
			if ( activate )
			{
				particle.Emit();
			}
			particle.emit = activate;
		}
	}

	/// <summary>
	/// Checks the cache first; ContainsKey tells a cached "none found" apart from an item never
	/// searched, so the child search and its log run once per item.
	/// </summary>
	private ParticleEmitter TryGetParticleOfObject( GameObject obj)
	{
		ParticleEmitter particle;
		itemsWithParticles.TryGetValue( obj, out particle );

		if ( particle == null && !itemsWithParticles.ContainsKey( obj ) )
		{
			particle = obj.GetComponentInChildren( typeof ( ParticleEmitter ) ) as ParticleEmitter;

			if ( particle == null )
			{
				Debug.Log("Couldn't find a ParticleEmitter among '"+ obj.name +"'s children.");
			}

			itemsWithParticles.Add( obj, particle );
		}

		return particle;
	}
	/// <summary>
	/// Horizontal limits are widened by horizontalAlignOffset on both sides, while the vertical
	/// ones below are narrowed by verticalAlignOffset, matching the checks in
	/// MoveActiveToVerticalCenter.
	/// </summary>
	protected override bool DoesSurpassMinX()
	{
		return movableTransform.localPosition.x < minimumPosition.x - highlighter.horizontalAlignOffset ;
	}

	protected override bool DoesSurpassMaxX()
	{
		return movableTransform.localPosition.x > maximumPosition.x + highlighter.horizontalAlignOffset ;
	}

	protected override bool DoesSurpassMaxY()
	{
		return movableTransform.localPosition.y > maximumPosition.y - highlighter.verticalAlignOffset;
	}

	protected override bool DoesSurpassMinY()
	{
		return movableTransform.localPosition.y < minimumPosition.y + highlighter.verticalAlignOffset ;
	}

}
