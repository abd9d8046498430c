/*
 * Draws a miniature race map in which each race field's marker moves from the start marker toward
 * the finish marker in proportion to its player's position. Update does its work only once every
 * updaterOriginal seconds. On the first such tick it pairs each field of Map's global reference
 * with the player marker or the next enemy marker. On that tick and later ones it repositions
 * every marker through positionCounter. Field length comes from InitGameTutorial in tutorial mode
 * and from InitGame2 otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp.Game;

public class RaceMapScript : MonoBehaviour {
	public bool moveOnX;
	public bool moveOnY; 
	public bool moveOnZ;
	public bool tutorialMode = false;
	public GameObject[] enemys ;
	public GameObject player;
	public GameObject start;
	public GameObject finish;
	public InitGame2 initgame;
	public InitGameTutorial initTutorial;

	private float updater = 0;
	private List<PlayerView> objects = new List<PlayerView>();
	private bool inicialize = true;
	public float updaterOriginal = 0.5f;
	
	// Update is called once per frame
	void Update () {
		// Stops when a MenuHandler exists and the loaded scene is neither the prototype level nor
		// the tutorial.
		if (MenuHandler.GetInstance () != null && MenuHandler.GetInstance ().LoadedScene != MenuHandler.GetInstance ().protoLevelSceneId && MenuHandler.GetInstance ().LoadedScene != MenuHandler.GetInstance ().tutorialSceneId)
			return;
		// After the return above, a present MenuHandler always passes the scene test here, so this
		// condition only filters the case with no MenuHandler, where one of the two race start
		// modes must be RESTART.
		if (InitGame2.raceStartMode == RaceStartMode.RESTART || InitGameTutorial.raceStartMode == RaceStartMode.RESTART ||
			    (MenuHandler.GetInstance() != null && (MenuHandler.GetInstance().LoadedScene == MenuHandler.GetInstance().protoLevelSceneId || MenuHandler.GetInstance().LoadedScene == MenuHandler.GetInstance().tutorialSceneId))) {
				updater += Time.deltaTime;
				if (updater >= updaterOriginal) {
						updater = 0;
						
						// Markers are bound once; the enemys array needs an entry for every field
						// that is not the tracked player, taken in field order.
						if (inicialize) {
								inicialize = false;
								int ie = 0;
								foreach (Field f in Map.getGlobalReference().GetFieldList()) {
					
										PlayerView p = new PlayerView ();
										if (tutorialMode) {
												// In tutorial mode the field whose player Id is 3
												// gets the player marker; otherwise it is the field
												// matching initgame.fieldOfPlayerFromMenu.
												if (f.MyPlayer.Id == 3) {
					
														player.renderer.material.color = f.MyPlayer.PlayerColor;
														player.transform.localPosition = new Vector3 (-5.5f, 0f, 2.079074f);
														p.StartPosition = new Vector3 (-5.5f, 0f, 2.079074f);
														p.View = player;
														p.ID = f.MyPlayer.Id;
					
												} else {
					
														enemys [ie].renderer.material.color = f.MyPlayer.PlayerColor;
														// The two-component Vector3 leaves z at 0, so enemy
														// markers start at a different z from the player
														// marker.
														enemys [ie].transform.localPosition = new Vector3 (-5.5f, 0f);
														p.View = enemys [ie];
														p.StartPosition = new Vector3 (-5.5f, 0f);
														p.ID = f.MyPlayer.Id;
														ie++;
					
												}
						
												objects.Add (p);
										}
										else {
						
												if (f.MyPlayer.Id == initgame.fieldOfPlayerFromMenu) {
							
														player.renderer.material.color = f.MyPlayer.PlayerColor;
														player.transform.localPosition = new Vector3 (-5.5f, 0f, 2.079074f);
														p.StartPosition = new Vector3 (-5.5f, 0f, 2.079074f);
														p.View = player;
														p.ID = f.MyPlayer.Id;
							
												} else {
							
														enemys [ie].renderer.material.color = f.MyPlayer.PlayerColor;
														enemys [ie].transform.localPosition = new Vector3 (-5.5f, 0f);
														p.View = enemys [ie];
														p.StartPosition = new Vector3 (-5.5f, 0f);
														p.ID = f.MyPlayer.Id;
														ie++;
							
												}
							
												objects.Add (p);
										}
								}
						}
						if (!inicialize) {		
								foreach (PlayerView p in objects) {
										p.View.transform.localPosition = positionCounter (Map.getGlobalReference ().GetField (p.ID).MyPlayer.Position, p);
								}
						}
				}
		}
	}

	Vector3 positionCounter(float pos, PlayerView p)
	{		
		Vector3 temp = new Vector3 (p.StartPosition.x, p.StartPosition.y, p.StartPosition.z);
		float x = 1.0f;
		if (tutorialMode) {
			// Fraction of the field covered. For example, pos 25 on a field of length 100 gives
			// 0.25, and with start x 0 and finish x 10 the marker moves 2.5 along x when moveOnX
			// is set. The fraction is not clamped, so values outside 0 to 1 place the marker
			// before start or past finish.
			x = pos / initTutorial.fieldLength;
		} else {
			x = pos / initgame.fieldLength;
		}
		float xPos = (finish.transform.localPosition.x - start.transform.localPosition.x)*x;
		float yPos = (finish.transform.localPosition.y - start.transform.localPosition.y)*x;
		float zPos = (finish.transform.localPosition.z - start.transform.localPosition.z)*x;

		if (moveOnX) {

			temp = temp+ new Vector3(xPos,0f,0f);
		}
		if (moveOnY) {
			
			temp = temp+ new Vector3(0f,yPos,0f);
		}
		if (moveOnZ) {
			temp = temp+ new Vector3(0f,0f,zPos);
		}
		return temp;
	}

	private class PlayerView
	{
		private GameObject view;
		private int id;
		private Vector3 startPosition;

		public Vector3 StartPosition
		{
			get { return startPosition; }
			set { startPosition = value; }
		}
		public GameObject View
		{
			get { return view; }
			set { view = value;}
		}
		public int ID 
		{
			get { return id;}
			set { id = value;}
		}
	}
}
