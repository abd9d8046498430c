using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp.DBObj;
using System;
using System.Text;
using AssemblyCSharp.Reference;

/// <summary>
/// Behaviour of a snail carousel gallery includes all the operations done when a user selects and shows a snail character. 
/// Many variables were assigned from the prototype code .
/// </summary>
public class Carousel : MonoBehaviour {

	/// <summary>
	/// The singleton instance.
	/// </summary>
	private static Carousel singleton_instance;
	
	/// <summary>
	/// The radii (x, y) and depth (z) of the carousel ellipse.
	/// </summary>
	public Vector3 data;
	/// <summary>
	/// The reference object. This is necessary in order to determine which snail is in front without doing expensive calculations.
	/// Aligned to 90 degree position where the snail is visible at front
	/// </summary>
	public GameObject refobj;
	/// <summary>
	/// Radial distance of refobj around the carousel.
	/// Basically this value contains 360 / objectCount;
	/// </summary>
	public float distance;
	/// <summary>
	/// The name table prototype.
	/// A name table is a name that shows the name of a snail above the model.
	/// </summary>
	public GameObject nameTablePrototype;
	/// <summary>
	/// The name tables for every visible snail in the menu.
	/// </summary>
	private GameObject[] nameTables;
	/// <summary>
	/// The name table container.
	/// Theese name tables are transform children.
	/// </summary>
	public GameObject nameTableContainer;
	/// <summary>
	/// The snail container.
	/// This is the origin of all snail instances.
	/// </summary>
	public GameObject snailContainer;
	/// <summary>
	/// The snail objects.
	/// </summary>
	public GameObject[] objects;
	/// <summary>
	/// The initial angles.
	/// </summary>
	private float[] initialAngles;
	/// <summary>
	/// The actual positions.
	/// An actual position is the current angle from the center of the carousel where the snail instance is.
	/// Counter clockwise.
	/// </summary>
	public float[] actualPositions;
	/// <summary>
	/// The object count.
	/// Equals there are 3 visible snail instances at any given time and there are 2 snail instances around depending on the user made move.
	/// </summary>
	public int objectCount;
	/// <summary>
	/// The number of snail instances.
	/// </summary>
	private int snailCount = 0;
	/// <summary>
	/// The current visible snail selection.
	/// Determines the first snail from the left. Arithmetics are done finding the next ones.
	/// </summary>
	private int firstVisibleSnail = 0;
	/// <summary>
	/// The prototype snail instance.
	/// </summary>
	public GameObject prototype;
	/// <summary>
	/// Indicates wether the user moved the selection or is viewing it.
	/// </summary>
	private bool inMove;
	/// <summary>
	/// The delta that contains the accumulated difference between the user dragged and the next snail.
	/// </summary>
	private float mitigation;
	/// <summary>
	/// The direction of the intermediate selection clip.
	/// </summary>
	private int direction;
	/// <summary>
	/// The delta offset angle from the center.
	/// Determines the offset for a first snail to visualise.
	/// </summary>
	public float delta;
	/// <summary>
	/// The peek area.
	/// Used by opacity effect of near within visibility area angles.
	/// </summary>
	public Vector2 peekArea;
	/// <summary>
	/// The visible snail indices.
	/// 0 - left 1 - front 2 - right.
	/// </summary>
	private int[] visibleSnails = new int[3];
	/// <summary>
	/// The lastmouse position.
	/// Used in user dragging.
	/// </summary>
	private Vector3 lastmouse = Vector3.zero;
	/// <summary>
	/// Determines pointer drag event.
	/// </summary>
	private bool first = true;
	/// <summary>
	/// The speed of the dragging.
	/// </summary>
	public float speed = 1f;
	/// <summary>
	/// The mipfactor of the peek area.
	/// Used in name table translation.
	/// </summary>
	public float zmod = 2f;
	/// <summary>
	/// The peek area name table elevation.
	/// </summary>
	public float peekModifier = 5f;
	/// <summary>
	/// The rotation angles.
	/// x = left y = right.
	/// </summary>
	public Vector2 rotationAngles;
	/// <summary>
	/// Predefined viewing angle above peek area where a snail instance is dropped to calculation to the other end of the carousel.
	/// </summary>
	private int putToOpponentSideAngle = 5;
	/// <summary>
	/// Multiplier of y axis position of all nametables (this should be the same for all).
	/// </summary>
	public float tablePositionDeltaMultiplier = 0.3f;
	/// <summary>
	/// Multiplier of y axis position of an individual nametable.
	/// </summary>
	public float tableYModifier = 5f;
	/// <summary>
	/// All of the snails from the database
	/// </summary>
	private Snails[] snails;
	/// <summary>
	/// The menu handler.
	/// </summary>
	private MenuHandler menuHandler;
	/// <summary>
	/// The value used to set the x position of a snail's name in the menu carousel, so the text doesn't overlap the snail
	/// </summary>
	public float xPositionModifierForText;
	/// <summary>
	/// The original x position of a snail's name in the menu carousel
	/// </summary>
	private float originalTextX;
	/// <summary>
	/// Determines if the snail in the middle is in a hidden state (when a snail is hatching)
	/// </summary>
	private bool isMiddleSnailHidden;
	/// <summary>
	/// Gets the snail currently on the screen's character representation object.
	/// </summary>
	/// <value>The current snail.</value>
	public Snails CurrentSnail {
		get {
			// Reads the snail one after the leftmost visible one, which is the front snail.
			// Requires snailCount > 0, because integer modulo by zero throws. Example: 5 snails,
			// firstVisibleSnail 4 gives index 0.
			return snails [(firstVisibleSnail + 1) % snailCount];
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether to hide the snail in the centre middle.
	/// </summary>
	/// <value><c>true</c> if the snail in the middle is hidden; otherwise, <c>false</c>.</value>
	public bool SnailInMiddleHidden
	{
		get { return isMiddleSnailHidden; }
		set 
		{
			isMiddleSnailHidden = value;
			this.setMiddleSnailVisibility(!value);
		}
	}
	
	/// <summary>
	/// Moves the snail object to angle.
	/// Calculates the position data of the object including opacity and elevation.
	/// </summary>
	/// <param name="i">The index of the snail instance in the objects array.</param>
	/// <param name="angle">Angle to Move to.</param>
	private void MoveToAngle(int i, float angle) {
		// Normalises the angle into 0..360, and 360 itself is kept. Example: -10 becomes 350 and
		// 370 becomes 10.
		actualPositions[i] = whilemod(angle, 360);
		float mod = 0f;
		float tableModifier = 0f;
		// Only angles inside the peek area get depth and name-table offsets; elsewhere both stay
		// 0. 0.0174532925 converts degrees to radians.
		if (actualPositions [i] < peekArea.y && actualPositions [i] > peekArea.x) {
			mod = Mathf.Sin (0.0174532925f * (90f - Mathf.Abs (actualPositions [i] - 90f))) * zmod * (90f - Mathf.Abs (actualPositions [i] - 90f)) / 180f - peekModifier;
			tableModifier = tablePositionDeltaMultiplier*Mathf.Sin (0.0174532925f * (90f - Mathf.Abs (actualPositions [i] - 90f))) * zmod * (90f - Mathf.Abs (actualPositions [i] - 90f)) / 180f - peekModifier;
		}
		
		// Sets the ellipse point locally first, because the next line adjusts the resulting world
		// z.
		objects [i].transform.localPosition = new Vector3 (data.x * Mathf.Cos(0.0174532925f * actualPositions[i]), data.y * Mathf.Sin(0.0174532925f * actualPositions[i]), data.z);
		objects [i].transform.position = new Vector3 (objects[i].transform.position.x, objects[i].transform.position.y, objects[i].transform.position.z-mod);
		
		nameTables [i].transform.localPosition = new Vector3 (data.x * Mathf.Cos(0.0174532925f * actualPositions[i]), data.y * Mathf.Sin(0.0174532925f * actualPositions[i]), data.z);
		nameTables [i].transform.position = new Vector3 (nameTables[i].transform.position.x, nameTables[i].transform.position.y + tableYModifier, nameTables[i].transform.position.z-tableModifier);
		
		// position the text relative to the character's icon
		Vector3 textPosition = nameTables[i].GetComponentInChildren<TextBoxBehaviour>().transform.localPosition;
		// Shifts the text sideways in proportion to the angular distance from 90: toward +x above
		// 90 and toward -x below it. Example: angle 120 with modifier 0.1 gives originalTextX + 3.
		textPosition.Set(this.originalTextX + xPositionModifierForText * Mathf.Abs(90-actualPositions[i]) * (90 < actualPositions[i] ? 1 : -1), textPosition.y, textPosition.z);
		nameTables[i].GetComponentInChildren<TextBoxBehaviour>().transform.localPosition = textPosition;
		nameTables[i].GetComponentInChildren<TextBoxBehaviour>().forceRedraw();
	}
	
	/// <summary>
	/// Initializes this snail carousel instance.
	/// </summary>
	void Start () {
		if(singleton_instance == null)
			singleton_instance = this;
		else {
			// This destroys the previous Carousel component, not its GameObject.
			Destroy(singleton_instance);
			singleton_instance = this;
		}
		// The prototype must be active so that GetComponentInChildren finds its TextBoxBehaviour
		// for originalTextX.
		nameTablePrototype.SetActiveRecursively(true);
		originalTextX = nameTablePrototype.GetComponentInChildren<TextBoxBehaviour>().transform.localPosition.x;
		try
		{
			this.menuHandler = MenuHandler.GetInstance();
		}
		catch (Exception)
		{
			Debug.Log("MenuHandler not found!");
			// Initialize runs here only when MenuHandler.GetInstance throws.
			this.Initialize();
		}
	}
	
	/// <summary>
	/// Prepares a stock for snails.
	/// </summary>
	public void Initialize() {
		// Clearing this stops RefreshVisibleSnails from shifting firstVisibleSnail based on
		// indices from a previous layout.
		visibleSnails = null;
		List<Snails> buffer = Snails.loadAllSnails ();
		snails = new Snails[buffer.Count];
		snailCount = 0;
		foreach (Snails s in buffer) {
			snails [snailCount++] = s;
			if (MenuPlayer.getMenuPlayerInstance ().CurrentSnail.Name == s.Name) {
				// snailCount is already index + 1 here, so this is index - 1. That puts the
				// current snail in the front slot. If no name matches, the previous value is kept.
				firstVisibleSnail = (snailCount-2) % buffer.Count;
			}
		}
		if (firstVisibleSnail < 0) {
			// The C# remainder keeps the sign. Example: the current snail at index 0 of 5 gives
			// -1, which becomes 4.
			firstVisibleSnail = snailCount + firstVisibleSnail;
		}
		if (snailCount > 0) {
			actualPositions = new float[objectCount];
			// Objects are rebuilt only when their count changes; otherwise the existing instances
			// are reused.
			if (objects == null || objects.Length != objectCount) {
				
				if(objects!=null) {
					foreach(GameObject go in objects) {
						DestroyImmediate(go);
					}
				}
				if(nameTables != null) {
					foreach(GameObject go in nameTables) {
						DestroyImmediate(go);
					}
				}
				nameTablePrototype.SetActiveRecursively(true);
				prototype.SetActiveRecursively(true);
				
				objects = new GameObject[objectCount];
				nameTables = new GameObject[objectCount];
				for (int i = 0; i < objectCount; i++) {
					objects [i] = Instantiate (prototype) as GameObject;
					objects [i].name = "Snail:"+i;
					objects [i].transform.parent = prototype.transform.parent;
					objects [i].transform.localScale = prototype.transform.localScale;
					
					
					nameTables [i] = Instantiate (nameTablePrototype) as GameObject;
					nameTables [i].name = "Name:"+i;
					nameTables [i].transform.parent = nameTablePrototype.transform.parent;
					nameTables [i].transform.localScale = nameTablePrototype.transform.localScale;
					nameTables [i].transform.localPosition = nameTablePrototype.transform.localPosition;
					nameTables [i].transform.localRotation = nameTablePrototype.transform.localRotation;
				}
			}
			// Centres the middle object on delta, using integer halving. Example: delta 90,
			// distance 30 and 5 objects give 30, 60, 90, 120, 150.
			float offset = delta - distance * (objectCount / 2);
			for (int i = 0; i < objectCount; i++) {
				actualPositions [i] = offset+distance*i;
			}
			
			nameTablePrototype.SetActiveRecursively(false);
			prototype.SetActiveRecursively(false);
			
			for(int i=0; i<actualPositions.Length; i++) {
				objects[i].SetActiveRecursively(true);
				nameTables[i].SetActiveRecursively(true);
				MoveToAngle(i, actualPositions[i]);
			}
			
			DoUpdate ();
			RefreshVisibleSnails();
			// This runs after RefreshVisibleSnails because that call reactivates all three nearest
			// objects. With one snail, only the front stays shown.
			if(snailCount == 1) {
				objects[visibleSnails[0]].SetActiveRecursively(false);
				objects[visibleSnails[2]].SetActiveRecursively(false);
				nameTables[visibleSnails[0]].SetActiveRecursively(false);
				nameTables[visibleSnails[2]].SetActiveRecursively(false);
			}
		}
	}
	
	public void selectNextSnailAfterDelete() {
		
		// With no snails left, it returns and leaves the carousel as it is.
		int buffercount = Snails.loadAllSnails().Count;
		if(buffercount == 0) {
			return;
		}
		// The value can become negative. Initialize wraps it, and it overwrites the value whenever
		// the menu player's current snail is found.
		firstVisibleSnail = (firstVisibleSnail-1) % buffercount;
		Initialize();
	}
	
	/// <summary>
	/// Function for printing arrays in a convenient format.
	/// Due to the lack of Linq on IOS.
	/// </summary>
	/// <returns>The non linqy.</returns>
	/// <param name="array">Array.</param>
	/// <param name="delimiter">Delimiter.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static string ToStringNonLinqy<T>(T[] array, string delimiter)
	{
		// Null returns null and an empty array returns an empty string. Example: {1,2,3} with ", "
		// gives "1, 2, 3".
		if(array != null)
		{
			if(array.Length > 0)
			{
				StringBuilder response = new StringBuilder();
				response.Append(array[0]);
				for(int i = 1; i < array.Length; i++)
				{
					response.Append(delimiter);
					response.Append(array[i]);
				} 
				return response.ToString();
			}
			return string.Empty;
		}
		return null;
	}
	
	/// <summary>
	/// Gets the static singleton instance of the snail carousel class.
	/// </summary>
	/// <returns>The instance.</returns>
	public static Carousel getInstance() {
		return Carousel.singleton_instance;
	}
	
	
	
	/// <summary>
	/// Mouse down callback; intentionally does nothing.
	/// </summary>
	private void OnMouseDown () {
	}
	
	/// <summary>
	/// Mouse up callback; intentionally does nothing.
	/// </summary>
	private void OnMouseUp () {
	}
	
	/// <summary>
	/// Mousedown events.
	/// </summary>
	public void mousedown() {
		// Dragging is ignored with fewer than two snails. The first flag keeps the drag origin
		// from being reset by repeated calls during one press.
		if(snails.Length>1) {
			inMove = true;
			if(first) {
				lastmouse = Input.mousePosition;
				first = false;
			}
		}
	}
	
	/// <summary>
	/// Mouseup events.
	/// </summary>
	public void mouseup() {
		if (snails.Length > 1) {
			inMove = false;
			first=true;
			// Releasing the drag starts the snap toward 90 that LateUpdate animates.
			CorrectVisibleSnails();
		}
	}
	
	// Warning: This does not work as expected for negative wrap modulo values!
	// But, do not care because this class don't need it.
	private static float whilemod(float x, float m) {
		// m must be positive; otherwise the first loop never ends.
		while (x < 0) { x += m; }
		while (x > m) { x -= m; }
		return x;
	}
	
	/* Dirty mmmmm.... error correction stuff
	 * Yum yum
	 */
	void LateUpdate () {
		
		if((menuHandler == null) || (menuHandler.LoadedScene == menuHandler.characterSelectSceneId)) { // performance: only in level 2
			if (!inMove && mitigation > 0) {
				// Moves all snails 7 degrees per second toward 90. Example: a 10 degree gap takes
				// about 1.4 s.
				float dv = 7f*Time.deltaTime;
				for (int i = 0; i < actualPositions.Length; i++) {
					if(direction<0) {
						actualPositions[i]+=dv;
					} else {
						actualPositions[i]-=dv;
					}
					MoveToAngle (i, actualPositions [i]);
				}
				
				// When the step would overshoot, it shifts everything so the front snail sits
				// exactly at 90.
				if(dv>mitigation) {
					mitigation = 0;
					float f = 90 - actualPositions [visibleSnails [1]];
					for (int i = 0; i < objectCount; i++) {
						actualPositions [i] += f;
						MoveToAngle (i, actualPositions [i]);
					}
				} else {
					// Otherwise the remaining gap is remeasured. The direction set on release is
					// kept.
					mitigation = Mathf.Abs (90 - actualPositions [visibleSnails [1]]);
				}
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		
		if (snailCount>0) {
			if((menuHandler == null) || (menuHandler.LoadedScene == menuHandler.characterSelectSceneId)) { // performance: only in level 2
				DoUpdate ();
			}
		}
	}

	/// <summary>
	/// Does the update.
	/// </summary>
	void DoUpdate () {
		if (actualPositions.Length != objectCount) {
			return; // Not everything is prepared yet..
		}
		
		for (int i = 0; i < objectCount; i++) {
			// The facing is rotationAngles.x below 90 and rotationAngles.y from 90 + distance
			// upward, with linear blending in between. Example: distance 30 at angle 105 gives the
			// midpoint.
			if (actualPositions [i] < 90) {
				objects [i].transform.rotation = Quaternion.Euler (0, rotationAngles.x, 0);
			} else if (actualPositions [i] >= 90 + distance) {
				objects [i].transform.rotation = Quaternion.Euler (0, rotationAngles.y, 0);
			} else {
				objects [i].transform.rotation = Quaternion.Euler (0, rotationAngles.x + (actualPositions [i]-90)/distance*(rotationAngles.y-rotationAngles.x), 0);
			}
		}
		
		if (inMove) {
			// The drag is measured as a fraction of screen width. Example: 200 px on a 1000 px
			// screen with speed 90 turns the carousel 18 degrees.
			float v = (Input.mousePosition.x - lastmouse.x)/Screen.width;
			lastmouse = Input.mousePosition;
			for (int i = 0; i < actualPositions.Length; i++) {
				actualPositions [i] += v*speed;
				MoveToAngle (i, actualPositions [i]);
			}
			
			// objects, nameTables and actualPositions stay sorted by ascending angle, one distance
			// apart. An object falling below 5 degrees is moved to the far end.
			if(actualPositions[0] < putToOpponentSideAngle) {
				GameObject g = objects[0];
				GameObject g2 = nameTables[0];
				for(int i =0; i< objectCount-1; i++) {
					objects[i] = objects[i+1];
					nameTables[i] = nameTables[i+1];
					actualPositions[i] = actualPositions[i+1];
				}
				
				g.transform.rotation = Quaternion.Euler(0, rotationAngles.x, 0);
				objects[objectCount-1] = g;
				nameTables[objectCount-1] = g2;
				MoveToAngle(objectCount-1, actualPositions[objectCount-2]+distance);
				// The entries shifted down by one, so the stored visible indices follow them.
				visibleSnails[0]--;
				visibleSnails[1]--;
				visibleSnails[2]--;
			}
			
			// This mirrors the case above: an object beyond 175 degrees is moved in front of index
			// 0.
			if(actualPositions[objectCount-1] > 180-putToOpponentSideAngle) {
				GameObject g = objects[objectCount-1];
				GameObject g2 = nameTables[objectCount-1];
				for(int i =objectCount-1; i>0; i--) {
					objects[i] = objects[i-1];
					nameTables[i] = nameTables[i-1];
					actualPositions[i] = actualPositions[i-1];
				}
				g.transform.rotation = Quaternion.Euler(0, rotationAngles.y, 0);
				objects[0] = g;
				nameTables[0] = g2;
				MoveToAngle(0, actualPositions[1]-distance);
				
				visibleSnails[0]++;
				visibleSnails[1]++;
				visibleSnails[2]++;
			}
			RefreshVisibleSnails();
		}
	}
	
	/// <summary>
	/// Corrects the visible snails.
	/// 
	/// Use mitigation value to determine the change value.
	/// 
	/// </summary>
	private void CorrectVisibleSnails() {
		float targetValue = actualPositions [visibleSnails [1]] - 90;
		// Example: front at 78 gives -12, so direction is -1 and LateUpdate raises the angles by
		// 12.
		direction = targetValue < 0 ? -1 : 1;
		mitigation = Mathf.Abs (targetValue);
	}
	
	/// <summary>
	/// Refreshs the visible snail indices.
	/// </summary>
	private void RefreshVisibleSnails() {
		int [] newClips = CollectVisibleSnails();
		// The nearest object to refobj is the front. When it changes, the data index moves one
		// step only, so a layout change of more than one slot in one call is counted as one step.
		if (visibleSnails != null && visibleSnails[1] != newClips[0]) {
			if (actualPositions[newClips[1]] < 90) {
				firstVisibleSnail = (firstVisibleSnail + 1) % snailCount;
			} else {
				firstVisibleSnail = (firstVisibleSnail - 1) % snailCount;
				if (firstVisibleSnail < 0) {
					firstVisibleSnail = snailCount - 1;
				}
			}
		}
		if(visibleSnails == null) {
			visibleSnails = new int[3];
		}
		visibleSnails[1] = newClips [0]; //Front
		// Of the two other nearest objects, the one with the larger world x goes to slot 0.
		int off = (objects[newClips[1]].transform.position.x > objects[newClips[2]].transform.position.x) ? 1 : 2;
		int off2 = (off == 1) ? 2 : 1;
		visibleSnails [0] = newClips [off]; //left
		visibleSnails [2] = newClips [off2]; //right
		
		// Only the three nearest objects stay active.
		for (int i = 0; i < actualPositions.Length; i++) {
			if (i != newClips [0] && i != newClips [1] && i != newClips [2]) {
				objects [i].SetActiveRecursively (false);
			} else {
				objects [i].SetActiveRecursively (true);
			}
		}
		// Slots are filled from 2 down to 0 with firstVisibleSnail, +1, +2, so slot 1 matches
		// CurrentSnail. Example: 5 snails from 4 give slots 2, 1, 0 the values 4, 0, 1.
		int cursor = firstVisibleSnail;
		for (int i= 0; i< visibleSnails.Length; i++) {
			cursor %= snailCount;
			SetSnailPartsScript s = objects [visibleSnails [visibleSnails.Length-i-1]].GetComponent<SetSnailPartsScript>();
			// Each Snails entry needs at least four part codes.
			s.head = snails[cursor].PartCodes[0];
			s.body = snails[cursor].PartCodes[1];
			s.shell = snails[cursor].PartCodes[2];
			s.adornment = snails[cursor].PartCodes[3];
			
			nameTables[visibleSnails [visibleSnails.Length-i-1]].GetComponentInChildren<TextBoxBehaviour>().Text = snails[cursor].Name+"\nLevel: "+PlayerLevel.ConvertToLevel(snails[cursor].ExperiencePoints);
			cursor = (cursor + 1) % snailCount;
		}
	}
	
	/// <summary>
	/// Collects indexes of snails that are ccurrently visible.
	/// </summary>
	/// <returns>The visible snails.</returns>
	private int[] CollectVisibleSnails() {
		Dictionary<int,float> vals = new Dictionary<int,float>();
		for (int i = 0; i < objects.Length; i++) {
			GameObject o = objects [i];
			vals [i] = (o.transform.position - refobj.transform.position).magnitude;
		}
		List<KeyValuePair<int, float>> list = new List<KeyValuePair<int, float>>();
		foreach (KeyValuePair<int, float> item in vals)
		   list.Add(item);

	   list.Sort((firstPair, nextPair) =>
	   {
	       return firstPair.Value.CompareTo(nextPair.Value);
	   }
	   );
		// Requires at least three objects. Equal distances may come back in any order.
		return new int[] {list[0].Key, list[1].Key, list[2].Key};
	}
	
	/// <summary>
	/// Sets the middle snail visibility.
	/// </summary>
	/// <param name="visible">If set to <c>true</c> make the middle snail visible.</param>
	private void setMiddleSnailVisibility(bool visible)
	{
		// Unity's == also treats destroyed objects as null.
		if (this.objects[this.visibleSnails[1]] == null)
			return;
		
		this.objects[this.visibleSnails[1]].SetActiveRecursively(visible);
	}
}
