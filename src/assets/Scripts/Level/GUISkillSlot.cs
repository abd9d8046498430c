/*
 * A menu slot that shows one skill's icon and charge count, and moves skills between the
 * selected-skill container and the skill pool by double click or drag and drop. The button
 * callbacks come from the base class, and the touch handlers OnDragging, OnDragEnded and OnDrop
 * share one piece of state, GUISkillPool.Instance.draggedSlot. The slot being dragged records
 * itself there, the slot it is dropped on reads it to move or swap skills, and both drop and drag
 * end clear it. Setting Skill updates the empty marker and the icon. Reset restores scale,
 * position and markers.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

using AssemblyCSharp.Reference;

using AssemblyCSharp.Game;
using AssemblyCSharp.DBObj;

using System;
using AssemblyCSharp;

public class GUISkillSlot : BaseThreeStateButton {
	/// <summary>
	/// Selected marks a slot in the selected container and SkillPool a slot in the pool; double
	/// click and drop branch on it.
	/// </summary>
	public enum SkillSlotType {
		Selected,
		SkillPool
	}
	
	/// <summary>
	/// Records the current drag scale so SetScale applies each change only once.
	/// </summary>
	public enum ScaleMode {
		None,
		ScaleDown,
		ScaleUp
	}
	
	public ParticleEmitter selectionParticle;
	public TLabel charge;

	/// <summary>
	/// dragStarted is set once a drag gets past the double-click wait; wasDragged makes OnButtonUp
	/// return early.
	/// </summary>
	private bool dragStarted;
	private bool wasDragged;
	[NonSerialized]
	public bool allowDrag;
	private bool isActive;
	/// <summary>
	/// Set after a double click so the next button down skips reporting a selection and clears the
	/// flag instead.
	/// </summary>
	private bool blockNextSelection;
	/// <summary>
	/// -1 means no wait is pending; OnDragging sets it to now plus doubleClickWaitTime, and
	/// OnDragEnded sets it back to -1.
	/// </summary>
	private float doubleClickExpiration = -1f;
	
	/// <summary>
	/// Captured in Awake and restored by SetScale(ScaleDown) and Reset.
	/// </summary>
	private Vector3 initialScale;
	private Vector3 initialPosition;

	public Vector3 dragScale = new Vector3(1, 1, 1);
	public Vector3 chargePosition = new Vector3(0, 0, 0);
	public float dragScaleTime = 0.5f;
	
	private SkillBase skill;
	private ScaleMode scaleMode = ScaleMode.None;
	
	private GameObject emptySelectionMarker;
	/// <summary>
	/// Finds the named child on first use and caches it; if the child is absent it returns null and
	/// searches again on every access. IsActive and IsNew use these markers without a null check,
	/// so those children must exist.
	/// </summary>
	private GameObject EmptySelectionMarker {
		get {
			if (emptySelectionMarker == null) {
				var markerTransform = transform.FindChild("EmptyMarker");
				if (markerTransform != null) {
					emptySelectionMarker = markerTransform.gameObject;
				}
			}
			
			return emptySelectionMarker;
		}
	}
	
	private GameObject newMarker;
	private GameObject NewMarker {
		get {
			if (newMarker == null) {
				var markerTransform = transform.FindChild("NewMarker");
				if (markerTransform != null) {
					newMarker = markerTransform.gameObject;
				}
			}
			
			return newMarker;
		}
	}
	
	private GameObject hiderMarker;
	private GameObject HiderMarker {
		get {
			if (hiderMarker == null) {
				var markerTransform = transform.FindChild("hider");
				if (markerTransform != null) {
					hiderMarker = markerTransform.gameObject;
				}
			}
			return hiderMarker;
		}
	}

	private GameObject buyMarker;
	private GameObject BuyMarker {
		get {
			if (buyMarker == null) {
				var markerTransform = transform.FindChild("BuyMarker");
				if (markerTransform != null) {
					buyMarker = markerTransform.gameObject;
				}
			}
			return buyMarker;
		}
	}

	/// <summary>
	/// The field is assigned before SetSkillImage runs because SetSkillImage reads Skill. A null
	/// skill hides the mesh and turns off dragging, and the empty marker is shown only while the
	/// slot is empty.
	/// </summary>
	public SkillBase Skill {
		get {
			return skill;
		}
		set {
			skill = value;
			
			if (EmptySelectionMarker != null) {
				EmptySelectionMarker.active = (value == null);
			}
			
			if (value != null) {
				SetSkillImage(skill.SkillCode);
			}
			else {
				IsVisible = false;
				allowDrag = false;
			}
		}
	}
	
	public bool IsVisible {
		get {
			return GetComponent<MeshRenderer>().enabled;
		}
		set {
			GetComponent<MeshRenderer>().enabled = value;
		}
	}
	
	/// <summary>
	/// An inactive slot shows the hider and buy markers and cannot be dragged; both the GameObject
	/// and its renderer are toggled.
	/// </summary>
	public bool IsActive {
		get {
			return isActive;
		}
		set {
			isActive = value;
			allowDrag = value;
			HiderMarker.active = !value;
			HiderMarker.renderer.enabled = !value;
			BuyMarker.active = !value;
			BuyMarker.renderer.enabled = !value;
		}
	}
	
	private bool isSelected = false;
	/// <summary>
	/// Turning selection on activates the particle object, emits one burst and turns on continuous
	/// emission.
	/// </summary>
	public bool IsSelected {
		get {
			return isSelected;
		}
		set {
			isSelected = value;
			selectionParticle.gameObject.active = value;
			if (value) {
				selectionParticle.Emit();
			}
			selectionParticle.emit = value;
		}
	}
	
	private bool isNew = false;
	public bool IsNew {
		get {
			return isNew;
		}
		set {
			isNew = value;
			NewMarker.active = value;
			newMarker.transform.renderer.enabled = value;
		}
	}
	
	public SkillSlotType type;
	
	/// <summary>
	/// Returns null if the direct parent has no ShelfSkillSlots.
	/// </summary>
	public ShelfSkillSlots ShelfParent {
		get {
			return transform.parent.gameObject.GetComponent<ShelfSkillSlots>();
		}
	}
	
	/// <summary>
	/// The renderer stays hidden until SetSkillImage finds UVs; the particle hierarchy is activated
	/// but not emitting.
	/// </summary>
	void Awake() {
		renderer.enabled = false;
		selectionParticle.gameObject.SetActiveRecursively(true);
		selectionParticle.emit = false;
		initialScale = transform.localScale;
		initialPosition = transform.localPosition;
	}
	
	/// <summary>
	/// Passing true empties the slot; passing false keeps the skill and only snaps the slot back to
	/// its resting scale and position. Setting IsActive to true also turns dragging back on.
	/// </summary>
	public void Reset (bool doResetSkill) {
		if (doResetSkill) {
			Skill = null;
			charge.Text = string.Empty;
		}
		
		SetScale(ScaleMode.ScaleDown);
		transform.localPosition = initialPosition;
		IsNew = false;
		IsSelected = false;
		IsActive = true;
	}
	
	/// <summary>
	/// Charge text is shown only when Skill.SkillCharge is not -1. It shows the charge stored for
	/// the current snail's skill with this code, or "3" if there is no stored row. The check reads
	/// Skill while the lookup uses skillCode, so Skill must already be set.
	/// </summary>
	public void SetSkillImage(int skillCode) {
		Vector2[] uvs = SkillIconLoader.getSkillMaterial(skillCode);

		Skills sx = Skills.loadAllSnailSkills(MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name).Where<Skills>(x => {
			return x.SkillCode == skillCode;
		}).FirstOrDefault();
		
		if (Skill.SkillCharge != -1) {

			// A label still using the default render id gets one built from this object's name and
			// hash, so each slot's charge label has its own id.
			if (charge.MeshBuilderRenderId == "skillCharge") {
				charge.MeshBuilderRenderId =gameObject.name + "_" + gameObject.GetHashCode();
			}

			if (sx != null) {
				charge.Text = sx.SkillCharge.ToString();
			}
			else {
				charge.Text = "3";
			}
		}
		else {
			charge.Text = string.Empty;
		}
		
		// If no UVs are found, the renderer's state is left as it was and an error is logged.
		if (uvs != null) {
			GetComponent<MeshFilter>().mesh.uv = uvs;
			renderer.enabled = true;
		}
		else {
			Debug.LogError("Couldn't find the skillUVs for SkillCode " + skillCode);
		}
	}
	
	/// <summary>
	/// The object casts make this a reference comparison, bypassing any equality operators on
	/// SkillBase. It returns the first match, or null.
	/// </summary>
	public static GUISkillSlot FindSkillSlotBySkill(IEnumerable<GUISkillSlot> slots, SkillBase skill) {
		var enumerable = slots.Cast<GUISkillSlot>().Where(slot => {return (object)slot.Skill == (object)skill;});
		
		return enumerable.FirstOrDefault();
	}
	
	protected override void OnButtonDown()
	{
		wasDragged = false;
		if (blockNextSelection == false && Skill != null) {
			MenuHandler.GetInstance().skillSelectionMenu.SelectedSkillChanged(this);
		}
		else {
			blockNextSelection = false;	
		}
	}
	
	protected override void OnButtonUp() {
		if (wasDragged) {
			return;
		}
	}
	
	/// <summary>
	/// Does nothing unless the slot has a skill, is active and is not the slot being dragged. A
	/// selected slot sends its skill back to the pool and selects the resulting pool slot. A pool
	/// slot adds its skill to the selected container and removes it from the pool.
	/// </summary>
	protected override void OnDoubleClick() {
		if (SkillSelectionMenu.isScreenLocked) {
			MenuHandler.Instance.skillSelectionMenu.ShowLevelLockedDialog();
			return;
		}
		if (Skill != null && isActive && GUISkillPool.Instance.draggedSlot != this) {
			if (type == SkillSlotType.Selected) {
				// toggle in pool
				GUISkillSlot slot = MenuHandler.GetInstance().skillSelectionMenu.MoveSkillFromSelectedToPool(Skill);
				MenuHandler.GetInstance().skillSelectionMenu.SelectedSkillChanged(slot);
			}
			else {
				// toggle in selector
				GUISkillSlot addedSlot = GUISelectedSkillContainer.Instance.AddSkill(Skill);
				if (addedSlot == null) {
					// AddSkill returned null, so the first selected slot's skill is swapped out.
					// E.g. if the selected slots hold A, B, C and D is double-clicked in the pool,
					// slot 0 becomes D, A goes back to the pool, and D is then removed from the
					// pool.
					SkillBase oldSkill = GUISelectedSkillContainer.Instance.skillSlots[0].Skill;
					GUISelectedSkillContainer.Instance.skillSlots[0].Skill = Skill;
					GUISkillPool.Instance.AddSkillToPool(oldSkill, true);
				}
				else {
					MenuHandler.GetInstance().skillSelectionMenu.SelectedSkillChanged(addedSlot);
				}
				
				if (!GUISkillPool.Instance.TryRemoveSkillFromPool(Skill))
				{
					Debug.Log("Couldn't remove the fucker!");
				}
			}
			blockNextSelection = true;
			GUISkillPool.Instance.Refresh();
			GUISelectedSkillContainer.Instance.Refresh();
		}
	}
	
	/// <summary>
	/// The first move event starts a doubleClickWaitTime delay, and moves are ignored until it
	/// passes, so a quick double click does not start a drag. A drag then scales the slot up,
	/// deselects it, registers it as draggedSlot and, for pool slots, turns off the slider.
	/// </summary>
	private void OnDragging(TouchInfo t) {
		if (allowDrag && isActive == true) {
			if (!dragStarted) {
				if (doubleClickExpiration == -1f) {
					doubleClickExpiration = Time.timeSinceLevelLoad + doubleClickWaitTime;
				}
				if (Time.timeSinceLevelLoad <= doubleClickExpiration) {
					return;
				}
				if (SkillSelectionMenu.isScreenLocked) {
					MenuHandler.Instance.skillSelectionMenu.ShowLevelLockedDialog();
					return;
				}
				dragStarted = true;
				wasDragged = true;
				SetScale(ScaleMode.ScaleUp);
				IsSelected = false;
				GUISkillPool.Instance.draggedSlot = this;
				
				if (type == SkillSlotType.SkillPool) {
					MenuHandler.GetInstance().skillSelectionMenu.ActivateSlider(false);
				}
			}
			Vector3 worldPosition = TransformUtils.GetWorldPosition(t.position);
			// z is kept so the slot stays at the depth SetScale gave it.
			transform.position = new Vector3(worldPosition.x, worldPosition.y, transform.position.z);
		}
	}
	
	/// <summary>
	/// Snaps the registered dragged slot back with its skill kept, unless draggedSlot has already
	/// been cleared. Pool slots turn the slider back on and refresh the pool; selected slots
	/// refresh only the buy state.
	/// </summary>
	private void OnDragEnded(TouchInfo t) {
		doubleClickExpiration = -1f;
		if (dragStarted == true) {
			if (Skill != null && GUISkillPool.Instance.draggedSlot != null) {
				GUISkillPool.Instance.draggedSlot.Reset(false);
			}
			if (type == SkillSlotType.SkillPool) {
				MenuHandler.GetInstance().skillSelectionMenu.ActivateSlider(true);
				GUISkillPool.Instance.Refresh();
			}
			else {
				GUISkillPool.Instance.RefreshBuy();
			}
			
			GUISelectedSkillContainer.Instance.Refresh();
			GUISkillPool.Instance.draggedSlot = null;
				
			dragStarted = false;
		}
	}
	
	/// <summary>
	/// Runs on the slot under the drop. A drop with no dragged slot, onto the dragged slot itself,
	/// or from an inactive slot is ignored.
	/// </summary>
	private void OnDrop(TouchInfo t) {
		GUISkillSlot draggedSlot = GUISkillPool.Instance.draggedSlot;
		
		if (draggedSlot == null || draggedSlot == this || !draggedSlot.IsActive) {
			return;
		}
		
		SkillSelectionMenu selectionMenu = MenuHandler.GetInstance().skillSelectionMenu;
		
		// An empty target takes the dragged skill and the source is fully emptied; both slot types
		// do the same.
		if (Skill == null) {
			if (type == SkillSlotType.SkillPool) {
                Skill = draggedSlot.Skill;
				allowDrag = true;

				draggedSlot.Reset(true);
				selectionMenu.SelectedSkillChanged(this, true);
			}
			else if (type == SkillSlotType.Selected) {
				Skill = draggedSlot.Skill;
				allowDrag = true;

				draggedSlot.Reset(true);
				selectionMenu.SelectedSkillChanged(this, true);
			}
		}
		else {
			// An occupied active target swaps skills with the source. E.g. target A and source B
			// end as target B and source A, and the source snaps back.
			if (IsActive) {
				draggedSlot = GUISkillPool.Instance.draggedSlot;
				SkillBase tmpSkill = skill;
					
				Skill = draggedSlot.Skill;
				
				draggedSlot.Skill = tmpSkill;
				draggedSlot.Reset(false);

				draggedSlot.charge.forceRedraw();
				selectionMenu.SelectedSkillChanged(this, true);
			}
			else if (draggedSlot.type == SkillSlotType.Selected) {
				GUISkillSlot newSlot = GUISkillPool.Instance.AddSkillToPool(draggedSlot.Skill, true);
				draggedSlot.Reset(true);
				draggedSlot.charge.forceRedraw();
				selectionMenu.SelectedSkillChanged(newSlot, true);
			}
			else {
				draggedSlot.Reset(false);
				draggedSlot.charge.forceRedraw();
				selectionMenu.SelectedSkillChanged(draggedSlot, true);
			}
		}
			
		GUISelectedSkillContainer.Instance.Refresh();
		GUISkillPool.Instance.draggedSlot = null;
	}
	
	/// <summary>
	/// Repeating the current mode does nothing, so the z shifts come in pairs. ScaleUp multiplies
	/// the current scale by dragScale and moves one unit toward -z, e.g. scale (1,1,1) with
	/// dragScale (1.2,1.2,1) gives (1.2,1.2,1) and z 5 becomes 4. Any other mode restores
	/// initialScale and moves +1. scaleMode starts as None, so the first ScaleDown also applies the
	/// +1 shift.
	/// </summary>
	private void SetScale(ScaleMode mode) {
		if (mode == scaleMode) {
			return;
		}
		
		if (mode == ScaleMode.ScaleUp) {
			Vector3 currentScale = transform.localScale;
			Vector3 newScale = new Vector3 (currentScale.x * dragScale.x, currentScale.y * dragScale.y, currentScale.z * dragScale.z);
			
			transform.localScale = newScale;
			transform.position -= new Vector3(0, 0, 1);
		}
		else {
			transform.localScale = initialScale;
			transform.position += new Vector3(0, 0, 1);
		}
		scaleMode = mode;
	}
}
