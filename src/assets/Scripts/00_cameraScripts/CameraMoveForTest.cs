/*
 * Drives a camera for races started from the menu or on the prototype or tutorial scenes. It first
 * finds the player view to follow, then once hands a fixed two-point move and rotation to
 * InterpolateCameraScript, and afterwards eases the camera along z toward the player. When a
 * ShakeCameraScript is present, the easing is applied to that script's default position instead,
 * and only after the intro duration has run out.
 */
using UnityEngine;

public class CameraMoveForTest : MonoBehaviour
{
	public int playerID = 1;
	
	public float followModifier = 1.0f;
	
	public float followDistance = 2.0f;
	
	private GameObject player_to_follow;
	
	Vector3 moveFrom = new Vector3 (16.87227f, 3.544126f, 29.67481f);
	
	Vector3 moveTo = new Vector3 (25f, 9.5f, 14.04108f);
	
	Vector3 rotateFrom = new Vector3 (42.20472f, 177.8502f, -1.440726e-07f);
	
	Vector3 rotateTo = new Vector3 (45f, 318f, 0f);
	
	float totalTime;
	
	float totalTimeOriginal = 3;
	
	bool doItOnce = true;
	
	public ShakeCameraScript shakeScript;
	
	public InitGame2 myWorld;
	
	void Update ()
	{
		// Until a player object is found, the lookup is retried each frame; the menu path waits
		// for RandomPlayerSet, and the playerID path returns right after the lookup, so following
		// starts on the next frame.
		if (player_to_follow == null) {
			if (InitGame2.raceStartMode == RaceStartMode.FROM_MENU && MenuHandler.GetInstance ().LoadedScene == MenuHandler.GetInstance ().protoLevelSceneId) {
                if (myWorld.RandomPlayerSet) {
					player_to_follow = GameObject.Find ("ViewPlayer" + myWorld.fieldOfPlayerFromMenu);
				} else {
					return;
				}
			} else {
				player_to_follow = GameObject.Find ("ViewPlayer" + playerID);
				return;
			}
		}
		
		
		if (InitGame2.raceStartMode == RaceStartMode.FROM_MENU || MenuHandler.GetInstance ().LoadedScene == MenuHandler.GetInstance().protoLevelSceneId
				|| MenuHandler.GetInstance().LoadedScene == MenuHandler.GetInstance().tutorialSceneId) {
			if (doItOnce) {
				InterpolateCameraScript script = GetComponent<InterpolateCameraScript> ();
				script.pointsToFollowForPosition = new Vector3[] {
					moveFrom,
					moveTo
				};
				
				script.pointsToFollowForRotation = new Vector3[] {
					rotateFrom,
					rotateTo
				};
				
				script.enabled = true;
				script.EnableInterpolation = true;
				script.totalTime = totalTimeOriginal;
				totalTime = totalTimeOriginal;
				
				if (shakeScript != null)
					shakeScript.DefaultCameraPosition = moveTo;
				
				doItOnce = false;
			} else if (shakeScript == null) {
				
				// Moves a fraction of the z gap each frame: camera at z 10, player at 20,
				// followDistance 2, followModifier 1 and deltaTime 0.02 give a step of (18 - 10) *
				// 0.02 = 0.16.
				transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + (player_to_follow.transform.position.z - followDistance - transform.position.z) * followModifier * Time.deltaTime);
				
			} else {
				
				// totalTime counts down the same 3 seconds given to the interpolation, so the
				// shake script's position is left alone while the intro move runs.
				if (totalTime > 0) {
					totalTime -= Time.deltaTime;
				} else {
					shakeScript.setDefaultCameraPositionManually = true;
					shakeScript.StartRaceEnded = true;
					shakeScript.DefaultCameraPosition = new Vector3 (shakeScript.DefaultCameraPosition.x, shakeScript.DefaultCameraPosition.y, shakeScript.DefaultCameraPosition.z + (player_to_follow.transform.position.z - followDistance - shakeScript.DefaultCameraPosition.z) * followModifier * Time.deltaTime);
					
				}
			}
		}
		
	}
}
