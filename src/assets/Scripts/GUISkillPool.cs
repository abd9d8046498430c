/*
 * Builds and manages a scrollable pool of skill slots laid out on shelves that hold two slots
 * each, for the current snail's skills that are not already in the selected slots. Init clears old
 * shelves, loads the new-skill map and the snail's current skills, then createSkills places every
 * other skill code into the pool through AddSkillToPool, which creates shelves on demand and grows
 * the slider range. While the opening spring tween runs, slider and shelf slots are locked;
 * InitialSpringFinished unlocks them. Refresh and RefreshBuy re-run Sort, which refills existing
 * shelves in category order and then tween the slider.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;
using DBObj = AssemblyCSharp.DBObj;

using System.Linq;

public class GUISkillPool : MonoBehaviour
{
	public GameObject skillContainer;
	public DraggableSlider skillSlider;
	/// <summary>
	/// World-space height of one shelf; added to the slider's maximum Y each time AddSkillToPool
	/// creates a shelf.
	/// </summary>
	public float shelfHeight;
	public GameObject protoShelf;
	public GUISelectedSkillContainer selectedContainer;
	public Camera centerCalculatorCamera;
	
	public List<ShelfSkillSlots> allShelves = new List<ShelfSkillSlots>();
	/// <summary>
	/// Currently selected slot object; Sort reads its GUISkillSlot to reselect the same skill, and
	/// RefreshBuy scrolls so it sits at screen middle.
	/// </summary>
	[System.NonSerialized]
	public GameObject activeItem;
	private MenuPlayer menuplayer;
	
	private List<GUISkillSlot> allPoolSkillSlots = new List<GUISkillSlot>();
	/// <summary>
	/// Skill code to level map from NewSkillsDB, replaced on each Init and used to set slot IsNew
	/// flags.
	/// </summary>
	private Dictionary<int, int> newSkills = new Dictionary<int, int>();
	
	private static GUISkillPool instance;
	
	/// <summary>
	/// Slider content's local position captured in Awake; Init and Refresh tween back to this X and
	/// Z with the slider's minimum Y.
	/// </summary>
	private Vector3 originalTransformLocal;
	
	[System.NonSerialized]
	public GUISkillSlot draggedSlot;
	/// <summary>
	/// Duration in seconds shared by the tweens in Init, Refresh and RefreshBuy.
	/// </summary>
	public float initialSpringTime = 2.0f;
	
	public GUISkillPool()
	{

	}
	
	public static GUISkillPool Instance
	{
		get
		{
			// Logs an error but still returns null, so callers must not read this before Awake has
			// run.
			if (instance == null)
			{
				Debug.LogError("Trying to access GUISkillPool.Instance before it was created.");
			}
			return instance;
		}
	}
	
	private static int priceID = 0;
	public static int PriceID
	{
		// Increments before returning, so the first read gives 1 and every read gives a new,
		// larger value.
		get { priceID++; return priceID; }
	}
	
	void OnGUI()
	{
		
	}
	
	void Awake ()
	{
		// Only the first Awake becomes the singleton; later ones keep running but do not replace
		// it.
		if (instance == null)
		{
			instance = this;
		}
		originalTransformLocal = skillSlider.movableTransform.gameObject.transform.localPosition;
		// Unsubscribing first keeps exactly one OnSliderMovementChanged subscription from this
		// object even if Awake runs again.
		skillSlider.movementChanged -= OnSliderMovementChanged;
		skillSlider.movementChanged += OnSliderMovementChanged;
	}
	
	public void Init ()
	{
		// Saved before Reset and written back further down, so the top scroll limit survives the
		// reset.
		float originalMinY = skillSlider.minimumPosition.y;
		skillSlider.Reset();
		// Slider stays disabled until InitialSpringFinished, which the tween below calls on
		// completion.
		skillSlider.enabled = false;
		skillSlider.movableTransform.gameObject.transform.localPosition = originalTransformLocal;
		
		foreach (ShelfSkillSlots shelf in allShelves)
		{
			shelf.Reset();
			// Destroyed immediately rather than at frame end so the new shelves built by
			// createSkills are laid out without the old ones.
			DestroyImmediate(shelf.gameObject);
		}
		allShelves = new List<ShelfSkillSlots>();
		
		allPoolSkillSlots.Clear();
		
		newSkills.Clear();
		newSkills = DBObj.NewSkillsDB.Load();
		menuplayer = MenuPlayer.getMenuPlayerInstance();
		
		List<SkillBase> shelfAllUnlockedSkills = new List<SkillBase>();
		// Skills the snail currently has; createSkills leaves these codes out of the pool.
		foreach (Skills skill in CurrentSkills.load(menuplayer.CurrentSnail.Name))
		{
			shelfAllUnlockedSkills.Add(SkillCode.Decode(skill.SkillCode, skill.SkillLevel));
		}
		
		createSkills(shelfAllUnlockedSkills);
		
		// Slots stay locked while the spring tween runs; InitialSpringFinished re-enables them.
		foreach (ShelfSkillSlots shelf in allShelves)
		{
			shelf.slot1.allowDrag = false;
			shelf.slot2.allowDrag = false;
			shelf.slot1.clickable = false;
			shelf.slot2.clickable = false;
		}
		selectedContainer.SetActivityOfSkillMovements(false);
		
		skillSlider.minimumPosition.y = originalMinY;
		skillSlider.initialMaximumPosition.y = originalMinY;
		
		Vector3 targetTransformLocal = new Vector3(originalTransformLocal.x, skillSlider.minimumPosition.y, originalTransformLocal.z);
		// Tween is in local space; its oncomplete message calls InitialSpringFinished on this
		// object.
		iTween.MoveTo(skillSlider.movableTransform.gameObject, iTween.Hash("isLocal", true,
			"position", targetTransformLocal,
			"time", initialSpringTime,
			"oncomplete", "InitialSpringFinished",
			"oncompletetarget", this.gameObject));
	}
	
	private void InitialSpringFinished ()
	{
		skillSlider.enabled = true;
		selectedContainer.SetActivityOfSkillMovements(true);
		foreach (ShelfSkillSlots shelf in allShelves)
		{
			shelf.slot1.allowDrag = true;
			shelf.slot2.allowDrag = true;
			shelf.slot1.clickable = true;
			shelf.slot2.clickable = true;
		}
	}

	public GUISkillSlot AddSkillToPool (SkillBase skill, bool isActive)
	{
		GUISkillSlot foundSlot = null;
		
		// Shelves are filled in list order, so a new shelf is only created once every existing
		// shelf is full.
		ShelfSkillSlots firstNonFullShelf = allShelves.Where(x => !x.IsFull).Select(x => x).FirstOrDefault();
		if (firstNonFullShelf == null)
		{
			Vector3 newShelfScale = protoShelf.transform.localScale;
			// New shelf is cloned from the prototype; its local scale is saved first and set again
			// after reparenting.
			GameObject newObj = Instantiate(protoShelf) as GameObject;
			firstNonFullShelf = newObj.GetComponent<ShelfSkillSlots>();
			firstNonFullShelf.Reset();
			allShelves.Add(firstNonFullShelf);
			// Name uses a 1-based index, e.g. the third shelf becomes SkillShelf_left_3.
			newObj.name = string.Format("SkillShelf_left_{0}", allShelves.IndexOf(firstNonFullShelf) + 1);
			newObj.transform.parent = skillContainer.transform;
			newObj.transform.localScale = newShelfScale;
			// Table layout is refreshed so the new shelf gets its row before the slider range
			// grows by one shelfHeight.
			skillContainer.GetComponent<TableLayout>().Refresh();
			skillSlider.maximumPosition += new Vector2(0, shelfHeight);
			firstNonFullShelf.Reset();

		}
		GUISkillSlot addedSlot = firstNonFullShelf.AddSkill(skill, GUISkillSlot.SkillSlotType.SkillPool);
		addedSlot.IsNew = newSkills.ContainsKey(skill.SkillCode) && newSkills.ContainsValue(skill.Level);

		// The slot is recorded only once per Skill reference, so repeated adds of the same object
		// do not duplicate it.
		if (allPoolSkillSlots.Where(x => x.Skill == addedSlot.Skill).Count() == 0)
		{
			allPoolSkillSlots.Add(addedSlot);
		}
		addedSlot.IsActive = isActive;
		foundSlot = addedSlot;
		return foundSlot;
	}

	public bool TryRemoveSkillFromPool (SkillBase skill)
	{
		GUISkillSlot foundSlot = null;

		foundSlot = allPoolSkillSlots.Cast<GUISkillSlot>().Where(s => s.Skill == skill).FirstOrDefault();

		if (foundSlot == null)
		{
			return false;
		}
		// The slot is kept in allPoolSkillSlots with a null Skill instead of being removed, which
		// is why GetSkillSlotBySkill checks for null.
		foundSlot.Skill = null;
		return true;
	}
	
	/// <summary>
	/// Finds the GUISkillSlot such that its Skill property's SkillCode == skillCode
	/// </summary>
	/// <param name="skillCode">Skill code used to search in all skill slots.</param>
	public GUISkillSlot GetSkillSlotBySkill(int skillCode)
	{
		// Returns null when no pool slot holds that code.
		return allPoolSkillSlots.Where(ss => ss.Skill != null && ss.Skill.SkillCode == skillCode).FirstOrDefault();
	}
	
	public void RefreshBuy ()
	{
		if (activeItem != null)
		{
			Sort();

			Vector3 targetItemPosition = new Vector3(0, 0, 0);
			float moveAmount = 0;
			
			// Target Y is the world-space screen middle from the center camera; X and Z of the
			// item are kept.
			targetItemPosition = new Vector3(activeItem.transform.position.x, TransformUtils.GetScreenWorldMiddle(centerCalculatorCamera).y, activeItem.transform.position.z);
			// Distance is taken as positive, then negated when the middle is below the item.
			// Example: item at y 3, middle at y 1 gives 2, flipped to -2, so the slider moves down
			// 2 and the item lands at y 1.
			moveAmount = Mathf.Abs((TransformUtils.GetScreenWorldMiddle(centerCalculatorCamera).y) - activeItem.transform.position.y);
			if (targetItemPosition.y < activeItem.transform.position.y)
			{
				moveAmount *= -1;
			}
			
			
			
			Vector3 targetTransformLocal = new Vector3(skillSlider.movableTransform.transform.position.x,
													   skillSlider.movableTransform.transform.position.y + moveAmount,
													   skillSlider.movableTransform.transform.position.z);
	
			// Unlike Init and Refresh this tween works in world space, matching the world
			// positions used for the offset.
			iTween.MoveTo(skillSlider.movableTransform.gameObject, iTween.Hash("isLocal", false,
				"position", targetTransformLocal,
				"time", initialSpringTime,
				"oncomplete", "InitialSpringFinished",
				"oncompletetarget", this.gameObject));
				
		}
	}
	
	public void Refresh ()
	{
		Sort();
		// Returns the content to its top position after re-sorting.
		Vector3 targetTransformLocal = new Vector3(originalTransformLocal.x, skillSlider.minimumPosition.y, originalTransformLocal.z);
		iTween.MoveTo(skillSlider.movableTransform.gameObject, iTween.Hash("isLocal", true,
			"position", targetTransformLocal,
			"time", initialSpringTime,
			"oncomplete", "InitialSpringFinished",
			"oncompletetarget", this.gameObject));
	}
	
	private void Sort ()
	{
		// Stays 0 when nothing is selected or the selected slot has no skill.
		int selectedSkillCode = 0;
		if (activeItem != null && activeItem.GetComponent<GUISkillSlot>().Skill != null)
		{
			selectedSkillCode = activeItem.GetComponent<GUISkillSlot>().Skill.SkillCode;
		}
		
		// Backup the current pool position so we can maintain some continuity once we rebuild
		Vector3 currentPoolPosition = skillSlider.movableTransform.position;
		Vector3 poolPosition = new Vector3(currentPoolPosition.x, currentPoolPosition.y, currentPoolPosition.z);
		
		// Backup the skill slider values
		Vector2 maximumPosition = new Vector2(skillSlider.maximumPosition.x, skillSlider.maximumPosition.y);
		// Scroll limits are copied before Reset and assigned back right after it, so the range
		// built up by added shelves is kept.
		Vector2 minimumPosition = new Vector2(skillSlider.minimumPosition.x, skillSlider.minimumPosition.y);
		
		// Reset the skill slider, so we don't have icky position problems
		skillSlider.Reset();
		
		// Restore the skill slider values
		skillSlider.maximumPosition = maximumPosition;
		skillSlider.minimumPosition = minimumPosition;
		
		// Skills already in the selected slots are left out; the rest are ordered as
		//  1. Known skills (Skill_charge == -1)
		//  2. Then active skills (Skill_charge != -1)
		//  3. Then skills not in the DB that can be charged
		//  4. Then skills not in the DB that can't be charged
		List<SkillBase> sortedPoolSkills = new List<SkillBase>();
		
		List<SkillBase> knownSkills = new List<SkillBase>();
		List<SkillBase> activeSkills = new List<SkillBase>();
		List<SkillBase> inactiveSkills = new List<SkillBase>();
		List<SkillBase> allNotInDB = new List<SkillBase>();
		
		List<SkillBase> allKnownSkillsInSlots = new List<SkillBase>();
		
		// Gather references to all known skills in the active slots
		foreach (GUISkillSlot slot in GUISelectedSkillContainer.Instance.skillSlots)
		{
			if (slot.Skill != null)
			{
				allKnownSkillsInSlots.Add(slot.Skill);
			}
		}
		
		// Go over every available skill code once more and categorize every known skill based on its Skill_charge
		foreach (int skillcode in SkillCode.allSkillCode)
		{
			// Codes already held by a selected slot are skipped.
			if (allKnownSkillsInSlots.Where(x => x.SkillCode == skillcode).Count() == 0)
			{
				// The snail's DB record decides the category: a record with charge -1 is known,
				// any other charge is active.
				Skills skillModel = DBObj.Skills.loadAllSnailSkills(menuplayer.CurrentSnail.Name).Where(x => x.SkillCode == skillcode).FirstOrDefault();
				if (skillModel != null)
				{
					if (skillModel.SkillCharge != -1)
					{
						activeSkills.Add(SkillCode.Decode(skillModel.SkillCode, skillModel.SkillLevel));
					}
					else
					{
						knownSkills.Add(SkillCode.Decode(skillModel.SkillCode, skillModel.SkillLevel));
					}
				}
				else
				{
					// Codes without a DB record are decoded at level 0 and split by that level's
					// charge.
					if (SkillCode.Decode(skillcode, 0).SkillCharge != -1)
					{
						inactiveSkills.Add(SkillCode.Decode(skillcode, 0));
					}
					else
					{
						allNotInDB.Add(SkillCode.Decode(skillcode, 0));
					}
				}
			}
		}
		
		// Prepare final sorted pool list
		foreach (SkillBase s in knownSkills)
		{
			sortedPoolSkills.Add(s);
		}
		foreach (SkillBase s in activeSkills)
		{
			sortedPoolSkills.Add(s);
		}
		foreach (SkillBase s in inactiveSkills)
		{
			sortedPoolSkills.Add(s);
		}
		foreach (SkillBase s in allNotInDB)
		{
			sortedPoolSkills.Add(s);
		}
			
		// Place the sorted skills in order on their assigned shelves
		int shelfIndex = 0;
		List<SkillBase> removeAlreadyShelfed = new List<SkillBase>();
		foreach (ShelfSkillSlots shelf in allShelves)
		{
			shelf.Reset();
			if (2 * shelfIndex < sortedPoolSkills.Count)
			{
				GUISkillSlot slot = shelf.AddSkill(sortedPoolSkills[2 * shelfIndex], GUISkillSlot.SkillSlotType.SkillPool);
				var skillModelSlot = DBObj.Skills.loadAllSnailSkills(menuplayer.CurrentSnail.Name).Where(x => x.SkillCode == shelf.slot1.Skill.SkillCode).FirstOrDefault();
				if (skillModelSlot != null)
				{
					// A slot is shown active only when the snail has a DB record for its skill;
					// IsNew here checks the skill code alone.
					slot.IsActive = true;
					slot.IsNew = newSkills.ContainsKey(slot.Skill.SkillCode);
				}
				else
				{
					slot.IsActive = false;
				}
				removeAlreadyShelfed.Add(sortedPoolSkills[2 * shelfIndex]);
			}
			if (2 * shelfIndex + 1 < sortedPoolSkills.Count)
			{
				GUISkillSlot slot = shelf.AddSkill(sortedPoolSkills[2 * shelfIndex + 1], GUISkillSlot.SkillSlotType.SkillPool);
				var skillModelSlot = DBObj.Skills.loadAllSnailSkills(menuplayer.CurrentSnail.Name).Where(x => x.SkillCode == shelf.slot2.Skill.SkillCode).FirstOrDefault();
				if (skillModelSlot != null)
				{
					slot.IsActive = true;
					slot.IsNew = newSkills.ContainsKey(slot.Skill.SkillCode);
				}
				else
				{
					slot.IsActive = false;
				}
				removeAlreadyShelfed.Add(sortedPoolSkills[2 * shelfIndex + 1]);
			}
			shelfIndex++;
		}
		foreach (SkillBase s in removeAlreadyShelfed)
		{
			sortedPoolSkills.Remove(s);
		}
		
		// Re-select the previously selected skill on the slot that now holds it
		if (activeItem != null)
		{
			foreach (ShelfSkillSlots shelf in allShelves)
			{
				if (shelf.slot1 != null && shelf.slot1.Skill != null)
				{
					if (shelf.slot1.Skill.SkillCode == selectedSkillCode)
					{
						MenuHandler.GetInstance().skillSelectionMenu.SelectedSkillChanged(shelf.slot1);
					}
				}
				if (shelf.slot2 != null && shelf.slot2.Skill != null)
				{
					if (shelf.slot2.Skill.SkillCode == selectedSkillCode)
					{
						MenuHandler.GetInstance().skillSelectionMenu.SelectedSkillChanged(shelf.slot2);
					}
				}
			}
		}
	}
	
	private void RemoveEmptyShelves ()
	{
		// Empty shelves are collected into a separate list first, so allShelves is not changed
		// while it is being enumerated.
		var emptyShelves = allShelves.Cast<ShelfSkillSlots>().Where(s => s.slot1.Skill == null && s.slot2.Skill == null).ToList();
        
		int n = emptyShelves.Count();
		for (int k = 0; k < n; k++)
		{
			var shelf = emptyShelves.ElementAt(k);
			allShelves.Remove(shelf);
			DestroyImmediate(shelf.gameObject);
		}
	}
	
	/// <summary>
	/// Same categorizing as Sort, but it adds slots through AddSkillToPool, which creates shelves
	/// as needed; skills from known and DB-active groups are marked active, the two not-in-DB
	/// groups inactive.
	/// </summary>
	private void createSkills (List<SkillBase> currents)
	{
		// All of these are pool skills only. Any skill in currents will not be included.
		// They are added to the pool in this order:
		//  1. Known skills (Skill_charge == -1)
		//  2. Then active skills (Skill_charge != -1)
		//  3. Then skills not in the DB that can be charged
		//  4. Then skills not in the DB that can't be charged
		List<SkillBase> activeSkills = new List<SkillBase>();
		List<SkillBase> knownSkills = new List<SkillBase>();
		List<SkillBase> inactiveSkills = new List<SkillBase>();
		List<SkillBase> allNotInDB = new List<SkillBase>();
		
		// Go over every available skill code once more and categorize every known skill based on its Skill_charge
		foreach (int skillcode in SkillCode.allSkillCode)
		{
			// currents holds the snail's current skills from Init; those codes are excluded from
			// the pool.
			if (currents.Where(x => x.SkillCode == skillcode).Count() == 0)
			{
				Skills skillModel = DBObj.Skills.loadAllSnailSkills(menuplayer.CurrentSnail.Name).Where(x => x.SkillCode == skillcode).FirstOrDefault();
				if (skillModel != null)
				{
					if (skillModel.SkillCharge != -1)
					{
						activeSkills.Add(SkillCode.Decode(skillModel.SkillCode, skillModel.SkillLevel));
					}
					else
					{
						knownSkills.Add(SkillCode.Decode(skillModel.SkillCode, skillModel.SkillLevel));
					}
				}
				else
				{
					if (SkillCode.Decode(skillcode, 0).SkillCharge != -1)
					{
						inactiveSkills.Add(SkillCode.Decode(skillcode, 0));
					}
					else
					{
						allNotInDB.Add(SkillCode.Decode(skillcode, 0));
					}
				}
			}
		}
		
		// Prepare final sorted pool list
		foreach (SkillBase s in knownSkills)
		{
			AddSkillToPool(s, true); 
		}
		foreach (SkillBase s in activeSkills)
		{
			AddSkillToPool(s, true);
		}
		foreach (SkillBase s in inactiveSkills)
		{
			AddSkillToPool(s, false);
		}
		foreach(SkillBase s in allNotInDB)
		{
			AddSkillToPool(s, false);
		}
	}

	/// <summary>
	/// Toggles dragging for every recorded pool slot: off while the slider moves, back on when it
	/// stops. Shelf slots locked by Init are handled by InitialSpringFinished instead.
	/// </summary>
	public void OnSliderMovementChanged(bool isMoving)
	{
		if (isMoving)
		{
			foreach (GUISkillSlot slot in allPoolSkillSlots)
			{
				slot.allowDrag = false;
			}
		}
		else
		{
			foreach (GUISkillSlot slot in allPoolSkillSlots)
			{
				slot.allowDrag = true;
			}
		}
	}
}
