/*
 * Inspector-set settings for one racer: its controller, AI properties, attribute levels, skill
 * codes and levels, and the keys for skills, targets, pump, banana and defense.
 */
using UnityEngine;

public class Player_Attr : MonoBehaviour {
	public PlayerControl controlledBy;

	public AIProperties AI_properties;

	public int SpeedLevel = 1;
	public int DexterityLevel = 1;
	public int StrengthLevel = 1;

	public int[] skillList=new int[]{1,2};
	public int[] skillLevels=new int[]{1,1,1,1,1};
	public KeyCode[] skillKeys=new KeyCode[]{KeyCode.Q,KeyCode.A,KeyCode.W,KeyCode.S,KeyCode.E};
	public KeyCode[] targetKeys=new KeyCode[]{KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3};
	public KeyCode pumpKey=KeyCode.Space;
	public KeyCode bananaKey=KeyCode.Backslash;
	public KeyCode defenseKey=KeyCode.Tab;

}
