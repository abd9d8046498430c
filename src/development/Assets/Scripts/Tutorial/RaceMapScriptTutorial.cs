using UnityEngine;
using AssemblyCSharp.Game;

public class RaceMapScriptTutorial : MonoBehaviour {

	private Field fieldOfPlayer;
	private float updater;
	private float updaterOriginal = 5.0f;
	public ProgressBarBehaviour progressBar;
	
	// Update is called once per frame
	void Update () {
		updater += Time.deltaTime;

		/* Updater is put in to prevent constant updates */
		if (updater >= updaterOriginal) {
			updater = 0;

			if (fieldOfPlayer == null) {
				Map map = Map.getGlobalReference ();
				fieldOfPlayer = map.GetField (3);
			} else {
				// Example: 2500 / 10000 gives 0.25.
				progressBar.scale = fieldOfPlayer.MyPlayer.Position/fieldOfPlayer.Length;
			}
		} 
	}
}
