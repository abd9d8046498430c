/*
 * Forwards clicks on the assigned tutorial button to the player on field 3 of the tutorial map,
 * forcing that player's defense; Start needs a scene object named World that carries
 * InitGameTutorial.
 */
using UnityEngine;
using AssemblyCSharp.Game;


public class DefenseTutorial : MonoBehaviour {
		
		private Player player;
		public buttonHandlerTutorial btn;
		
		private InitGameTutorial tutorial;
		
		// Use this for initialization
		void Start () {
		
			GameObject world = GameObject.Find("World");
		
			tutorial = world.GetComponent<InitGameTutorial>();
		
			btn.OnClick += new buttonHandlerTutorial.buttonEvent(btnPressed);
		}
				
		void btnPressed(buttonHandlerTutorial sender)
		{
			tutorial.Mymap.GetField(3).MyPlayer.forceDefense();
		}
	
}
