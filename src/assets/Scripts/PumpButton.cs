/*
 * Keeps one race player's pump meter and pump button in step with input. In the first frames it
 * looks the player up from the "ViewPlayer" object numbered by initGame's menu field. After that,
 * each frame eases the meter toward the player's pumped fraction. A release pumps and, while
 * initGame.timeToRace is above zero, also resets the pump time; press and release move the button
 * graphic between its two positions.
 */
using UnityEngine;
using AssemblyCSharp.Game;

public class PumpButton : MonoBehaviour
{
	public InitGame2 initGame;
	public ProgressBarBehaviour pumpMeter;
	public GameObject moving;
	public Vector3 startPosition;
	public Vector3 endPosition;
	private int playerID;
	private Player myPlayer;
	private float pumpScale;
	public float pumpMeterSmoothingfactor = 2;
	
	void Start()
	{
	}
	
	void Update()
	{
		if (myPlayer == null) 
		{
			if(InitGame2.raceStartMode == RaceStartMode.FROM_MENU)
			if (initGame.RandomPlayerSet)
			{
				playerID = initGame.fieldOfPlayerFromMenu;
				GameObject viewer = GameObject.Find("ViewPlayer"+playerID);
				ViewPlayerSkirmish page = viewer.GetComponent<ViewPlayerSkirmish>();
				myPlayer = page.Player;
			}
			else
			{
				return;
			}
			else
			{
				playerID = initGame.fieldOfPlayerFromMenu;
				GameObject viewer = GameObject.Find("ViewPlayer"+playerID);
				if (viewer == null)
					return;
				myPlayer = viewer.GetComponent<ViewPlayerSkirmish>().Player;
			}
		}
			
		
		if (myPlayer != null)
		{
			// Eases toward PumpedValue/pumpMaximumValue. For example, easing from 0 toward 0.5
			// with factor 2 at 1/30 s, one frame adds 0.5·2/30 ≈ 0.033.
			pumpScale += (myPlayer.PumpedValue/initGame.pumpMaximumValue-pumpScale)*pumpMeterSmoothingfactor*Time.deltaTime;
			pumpMeter.scale = pumpScale;
		}
	}
	
	public void mouseup()
	{
		myPlayer.Pump();
		
		if (initGame.timeToRace > 0)
		{
			myPlayer.ResetPumpTime();			
		}
		moving.transform.localPosition = startPosition;
	}
	
	public void mousedown()
	{
		moving.transform.localPosition = endPosition;
	}
	
	
	void OnMouseDown()
	{
		mousedown();
	}
	
	
	void OnMouseUp()
	{
		mouseup();
	}
}
