/*
 * Handles the end of a race. Once the local player has finished, it swings the main camera to a
 * fixed view behind the finish line, works out the experience the race earns, counts that number
 * up on screen and shows a level-up marker when one is due. Update runs these steps as a chain of
 * one-shot flags: the camera moves once, XP is computed once, and the final value is written once
 * after the count-up reaches it. Pressing the results button simulates the rest of the race,
 * records statistics and loads the results scene.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp.Game;
using AssemblyCSharp;
using AssemblyCSharp.Reference;

public class EndRaceScript : MonoBehaviour {

	public InterpolateCameraScript endRaceCamera;
	
	public buttonHandler resultsButton;
	
	public float timeToRotate = 3f;
	
	public InitGame2 initGame;
	public List<InterpolateCameraScript> myMovingObjects;

	public Camera menuCamera;

	public GameObject mainCamera;
	private bool calculateOnce = true;

	private MenuPlayer menuplayer;

	private TextBoxBehaviour XPMesure;

	private bool calculateOnce2;

	private float rotetingMesure;

	private AssemblyCSharp.Game.Player myPlayer;

	/// <summary>
	/// XP for finishing first, second and third, indexed by race position minus one.
	/// </summary>
	private static int[] points = {1000,500,250};
	/// <summary>
	/// Static and public; Start resets it to zero for each non-tutorial race.
	/// </summary>
	public static int myXP;


	private Vector3 moveTo = new Vector3(20.02462f,4.487164f,384.0676f); 
	private Vector3 moveFrom = new Vector3(25f,9f,369.17f);
	private Vector3 rotateTo = new Vector3(38.60341f, 199.951f, 2.614588f);
	private Vector3 rotateFrom = new Vector3(45f, 318f, 0.0f);

	private float totalTime = 5.0f;

	private bool startInterpolate = true;

	private bool isLevelUped = false;

	void Start () 
	{
		// In tutorial mode no button handler or menu references are set up, so menuplayer stays
		// null and the XP steps in Update are skipped.
		if(InitGame2.raceStartMode != RaceStartMode.TUTORIAL)
		{
			resultsButton.OnClick += endRace;
			menuplayer = GameObject.Find ("MenuPlayer").GetComponent<MenuPlayer>();
			XPMesure = GameObject.Find ("XPMesure").GetComponent<TextBoxBehaviour>();
			myXP = 0;
			isLevelUped = false;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(InitGame2.raceStartMode == RaceStartMode.TUTORIAL || MenuHandler.GetInstance().LoadedScene == MenuHandler.GetInstance().protoLevelSceneId)
		{
			if(myPlayer == null)
			{
				// The player is looked up lazily because the field may not hold one yet; Update
				// retries every frame until one exists.
				myPlayer = Map.getGlobalReference ().GetField (initGame.fieldOfPlayerFromMenu).MyPlayer;
				if(myPlayer == null)
					return;
			}
			
			//als das Objekt eine Intanz durch InitGame hat und wenn es tatsächlich am Endküdos angekommen ist, bewege es an der richtige Position
			if(initGame != null && myPlayer.FinishedTheRace && startInterpolate)
			{
				// A viewport of (0,0,1,1) makes the main camera cover the whole screen for the
				// finish view.
				mainCamera.camera.rect = new Rect(0,0,1,1);

				moveCameraBehindTheFinishLine();
				foreach(InterpolateCameraScript obj in myMovingObjects)
					obj.EnableInterpolation = true;

				startInterpolate = false;
			}

			//wenn Objekt erzeugt und Player erreicht sein Endpunkt wird XP berechnet

			if(menuplayer != null && RaceSettings.getRaceSettingsInstance() != null && RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.FinishedTheRace)
			{
				if(calculateOnce)
				{
					calculateOnce = false;
					XPMesure.Text = ((int)rotetingMesure).ToString();
					// The award is capped so the snail's total never passes the XP of level 30;
					// e.g. with 100 XP left to that level, an award of 925 becomes 100.
					myXP = calculateXP(myPlayer);
					if(MenuPlayer.getMenuPlayerInstance().CurrentSnail.ExperiencePoints + myXP > PlayerLevel.GetXPByLevel(30))
					{
						myXP = PlayerLevel.GetXPByLevel(30) - MenuPlayer.getMenuPlayerInstance().CurrentSnail.ExperiencePoints;
					}
					isLevelUped = menuplayer.isLevelUp(myXP);
				}
			}

			//wenn Objekt erzeugt ist und Player erreicht sein Endpunkt und Kameras angekommen sind 
			//startet man XP rotieren um schöner anzeigen lassen
      
			if(menuplayer != null && RaceSettings.getRaceSettingsInstance() != null &&
               RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.FinishedTheRace &&
			   endRaceCamera.ElapsedTime >= endRaceCamera.totalTime && rotetingMesure <= myXP){
				// The count-up starts only after the end-race camera has finished its path, and
				// goes on while the shown number is at most the award.
				calculateRotetingNumber(Time.deltaTime);
				XPMesure.Text = ((int)rotetingMesure).ToString();
				calculateOnce2 = true;
			}

			//endlich am hoechsten gerechnete XP anzeigen mit Refres damit ich alle vorherigen dargestellte Zahlen beseitige
			if(!calculateOnce && calculateOnce2 && rotetingMesure >= myXP)
			{
				// Runs once after the count-up. It writes the exact award, because the counter is
				// truncated to int while counting, and asks the text box to refresh.
				calculateOnce2 = false;
				if(rotetingMesure >= myXP)
				{
					XPMesure.Text = myXP.ToString();
					XPMesure.refreshOnce = true;
				}

				if(isLevelUped)
				{
					GameObject.Find("levelUp").transform.renderer.enabled = true;
					GameObject.Find("LevelNumber").GetComponent<TextBoxBehaviour>()
						.Text = AssemblyCSharp.Reference.PlayerLevel.ConvertToLevel(menuplayer.CurrentSnail.ExperiencePoints).ToString();
				}
			}


		}
	}
	
	private void endRace(buttonHandler sender)
	{
		// Simulates the rest of the race before each player's statistics are recorded. It then
		// moves the audio sources under the results camera, blocks further clicks and loads the
		// results scene.
		initGame.SimulateRace();

		TouchHandler.CurrentCamera = null;

		foreach (Player p in RaceSettings.getRaceSettingsInstance().getPlayers())
		{
			p.Statistics.RaceFinished(p,Map.getGlobalReference());
		}

		AudioClipRepository.getInstance().setParentObjectForSources (MenuHandler.GetInstance().resultScreenCamera.transform);

		sender.suppressClick();

		menuCamera.enabled = false;
		
		MenuHandler.GetInstance().destroyNonMenuObjcts();
		MenuHandler.GetInstance().LoadScene(MenuHandler.GetInstance().resultScreenSceneId);

    }



	/// <summary>
	/// Disables the other camera scripts so only the interpolation moves the camera. It then gives
	/// the camera a two-point path from moveFrom to moveTo, with matching rotations, over totalTime
	/// seconds, starting at elapsed time zero.
	/// </summary>
	private void moveCameraBehindTheFinishLine()
	{

		//Skriptse deaktivieren
		mainCamera.GetComponent<CameraMoveForTest>().enabled = false;
		mainCamera.GetComponent<ShakeCameraScript>().enabled = false;

		InterpolateCameraScript icam = mainCamera.GetComponent<InterpolateCameraScript>();
		icam.pointsToFollowForPosition = new Vector3[]{moveFrom,moveTo};
		icam.pointsToFollowForRotation = new Vector3[]{rotateFrom,rotateTo};
		icam.ElapsedTime = 0;
		icam.totalTime = totalTime;

		//skript aktivieren
		icam.enabled = true;
		icam.EnableInterpolation = true;
	}

	private void calculateRotetingNumber(float dt)
	{
		// Advances by myXP/timeToRotate per second, so the count reaches the award in timeToRotate
		// seconds; 900 XP over 3 s rises 300 per second, and the clamp stops it exactly at 900.
		rotetingMesure += (dt/timeToRotate)*myXP;

		if(rotetingMesure >= myXP)
		{
			rotetingMesure = myXP;
		}
	}

	/// <summary>
	/// Sums a placement award and two bonuses, one for skill variety and one for time in debuff,
	/// each bonus at most 125.
	/// </summary>
	public static int calculateXP(AssemblyCSharp.Game.Player p)
	{
		float xp = 0;
		float setOfSkillsUsedAtLeastOnce = p.Statistics.getItem("race_number_of_skills_used");

		if(p.Statistics.getItem("race_position") < 4)
		{
			xp = points[((int)(p.Statistics.getItem("race_position"))-1)];
			// Difficulty scales only the placement award: EASY gives 60%, HARD 160%.
			switch(MenuSkirmishRaceSetup.getMenuSkirmishRaceSetupInstance().Difficulity)
			{
			case RaceDifficulty.EASY: 
				xp *= 0.6f;
				break;
			case RaceDifficulty.HARD:
				xp *= 1.6f;
				break;
			default: break;
			}
		}

		float first_perc = 0;		
		if(setOfSkillsUsedAtLeastOnce >= 8)
		{
			first_perc = 125;
		}
		else
		{
			// Below 8 skills the bonus falls linearly, e.g. 4 skills give (1 - 4/8) * 125 = 62.5;
			// the branch above keeps counts over 8 at the full 125.
			first_perc =(1 - Mathf.Abs(setOfSkillsUsedAtLeastOnce-8)/8)*125;
		}

		float first_perc_2 = 0;
		// The statistic is in milliseconds. Up to 12 s in debuff keeps the full bonus, which then
		// drops linearly to 0 at 25 s; e.g. 18.5 s gives (1 - 6.5/13) * 125 = 62.5.
		float racetimeOnDebuff = p.Statistics.getItem("race_time_in_debuff")/1000f;
		if(racetimeOnDebuff <= 12)
		{
			first_perc_2 = 125;
		}
		else
		{
			float d = (1-((racetimeOnDebuff-12)/13));
			if(d < 0) d = 0;
			first_perc_2 = d*125;
		}

		// Truncates the total; e.g. second place on HARD with the values above gives 800 + 62.5 +
		// 62.5 = 925.
		return (int)(xp + first_perc + first_perc_2);
	}
}
