/*
 * Drives the race camera through three phases in response to GUIInterface events. startGame starts
 * an interpolated fly-in and a countdown of the same length. When the countdown runs out, Update
 * hands the camera to the follow and shake scripts and, each frame, eases the tracked position
 * toward a point followDistance behind player on z. endGame interpolates to the end view and
 * orbits the camera around the middle of the row of fields. setMyPositionAndData must run before
 * startGame, because it supplies player and the blanket fade rate.
 */
using UnityEngine;
using customDataTypes;
using System.Collections.Generic;

public class GameController : MonoBehaviour 
{
	private GameObject player;
	private List<GameObject> enemys;
	public Camera mainCamera;
	public GameObject BlanketOnCamera;
	
	public ShakeCameraScript shakeScript;
	
	public ParticleEmitter poisonSkill;
	
	private float followModifier = 1;
	private float followDistance = 2.0f;
	private float speed = 0.1f;
	private Vector3 rotateAround = new Vector3();
	private bool isRotateCamera = false;
	private float speedToBlanketRise;
	private float currentAlpha;
	/// <summary>
	/// These two flags make the setup of the first game-phase frame and of the first orbit frame
	/// run a single time. Nothing resets them.
	/// </summary>
	private bool doItOnce = true;
	private bool doItOnceisRotateCamera = true;
	private bool phaseGame=false;
    private bool phaseStart=false;
    private bool fadeBlanket = false;
    private float timeToStart;
	private float fieldDistance;
	
	private GUIInterface myInterface;
	
	/// <summary>
	/// Needs a GUIInterface on this same GameObject. If GetComponent returns null, the first
	/// subscription throws.
	/// </summary>
	private void Awake()
	{
		this.myInterface = this.gameObject.GetComponent<GUIInterface>();
		this.myInterface.myStartGame +=startGame;
		this.myInterface.myPauseGame +=pauseGame;
		this.myInterface.myContinueGame +=continueGame;
		this.myInterface.myEndGame +=endGame;
		this.myInterface.myExit +=exit;
		this.myInterface.mySetFieldGameData +=setMyPositionAndData;
		this.myInterface.mySetPoisonSkill+=SetPoisonSkill;
		this.myInterface.GameCamera = mainCamera;
	}
	
	private void SetPoisonSkill(bool onOff)
	{
		poisonSkill.emit = onOff;
	}
	
	
	void Update () 
	{		
		// The countdown equals the fly-in duration, so Game() switches scripts only after the
		// interpolation has had its full time.
		if(this.phaseStart)
		{
			this.timeToStart -= Time.deltaTime;
			if(this.timeToStart < 0)
			{
				this.phaseStart = false;
				Game();
			}
		}
			
		if(player != null && this.phaseGame)
		{
			// The first frame only records the camera position as the shake script's default.
			// Following begins on the next frame.
			if(doItOnce)
			{
				if(this.shakeScript != null)
					this.shakeScript.DefaultCameraPosition = this.mainCamera.transform.position;
				doItOnce = false;
			}
			else
			{
				if(this.shakeScript == null)
				{
					// Each frame closes followModifier * deltaTime of the gap. With player z 20,
					// followDistance 2, current z 10, followModifier 1 and deltaTime 0.02, z
					// becomes 10 + (18 - 10) * 0.02 = 10.16. Without a shake script this moves
					// this object rather than the camera.
					transform.position = new Vector3(transform.position.x,
		            transform.position.y,
		            transform.position.z + (player.transform.position.z - this.followDistance - transform.position.z) * this.followModifier * Time.deltaTime);
				}
				else
				{
					// With a shake script present, the eased z is written into the shake script's
					// default position instead of this transform.
					this.shakeScript.setDefaultCameraPositionManually = true;
					this.shakeScript.StartRaceEnded = true;
					this.shakeScript.DefaultCameraPosition = new Vector3(this.shakeScript.DefaultCameraPosition.x,
		            this.shakeScript.DefaultCameraPosition.y,
		            this.shakeScript.DefaultCameraPosition.z + (player.transform.position.z - this.followDistance - this.shakeScript.DefaultCameraPosition.z) * this.followModifier * Time.deltaTime);
				}
			}
		}
		
		if(this.isRotateCamera)
		{
			if(doItOnceisRotateCamera)
			{
				// Shifts the player's x back by fieldDistance for each field before its Id, then
				// spans all fields, and uses the midpoint as the pivot. With fieldDistance 10, Id
				// 2, 3 fields and player x 10, x becomes 0, z becomes 20 and the pivot lands at x
				// 10.
				Vector3 x = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z);
				int j =player.GetComponent<ViewPlayerSkirmish>().Player.Id;
                int fieldCount = AssemblyCSharp.Game.Map.getGlobalReference().GetFieldList().Count;
				x -= new Vector3(this.fieldDistance*(j-1),0,0);
				Vector3 z;
                z = new Vector3();
                z =x + new Vector3(this.fieldDistance * (fieldCount - 1), 0, 0);

                this.rotateAround = (x+z) / 2;
				doItOnceisRotateCamera = false;
			}
			rotateCamera(Time.deltaTime);
		}

        if (this.fadeBlanket)
        {
            this.fadeBlanket = fadeMyBlanket(Time.deltaTime);
        }
	}
	
	private void Game()
	{
		if (this.mainCamera != null)
		{
			this.mainCamera.GetComponent<CameraMoveForTest>().enabled = true;
			this.mainCamera.GetComponent<ShakeCameraScript>().enabled = true;
			InterpolateCameraScript script = this.mainCamera.GetComponent<InterpolateCameraScript>();
			script.enabled = false;
			this.phaseGame = true;
		}
	}
	
	private void InterpolateStart(Vector3 moveStart, Vector3 moveEnd, Vector3 rotateStart, Vector3 rotateEnd, float time)
	{
		InterpolateCameraScript script = this.mainCamera.GetComponent<InterpolateCameraScript>();
		
		script.pointsToFollowForPosition = new Vector3[] { moveStart, moveEnd };
		
		script.pointsToFollowForRotation = new Vector3[] { rotateStart, rotateEnd };
		
		// ElapsedTime is reset before enabling, so a reused script restarts from the first point.
		script.ElapsedTime = 0;
		script.enabled = true;
		script.EnableInterpolation = true;
		script.totalTime = time;		
	}
	
	private void Interpolate(Vector3 origpos, Vector3 moveStart, Vector3 moveEnd, Vector3 rotateorig, Vector3 rotateStart, Vector3 rotateEnd, float time)
	{
		InterpolateCameraScript script = this.mainCamera.GetComponent<InterpolateCameraScript>();
		
		// The path starts from the origpos and rotateorig passed in, which endGame takes from the
		// camera's current transform. The end move therefore starts wherever following left the
		// camera.
		script.pointsToFollowForPosition = new Vector3[] { origpos, moveEnd };
		
		script.pointsToFollowForRotation = new Vector3[] { rotateorig, rotateEnd };
		
		script.ElapsedTime = 0;
		script.enabled = true;
		script.EnableInterpolation = true;
		script.totalTime = time;
	}
	
	private void rotateCamera(float dt)
	{
		// Turns speed * 360 degrees per second about a downward axis through the pivot. With speed
		// 0.1 that is 36 degrees a second, or a full turn every 10 seconds.
		this.mainCamera.transform.RotateAround (this.rotateAround, Vector3.down,  360* dt * this.speed);
	}
	private bool fadeMyBlanket(float dt)
	{
		// Alpha drops by currentAlpha * speedToBlanketRise per second, which equals start alpha
		// squared over timeToBlanketRise. A start alpha of 1 over 2 seconds fades at 0.5 a second,
		// but a start alpha of 0.5 over 2 seconds takes 4 seconds.
		this.BlanketOnCamera.transform.renderer.material.color -= new Color(0, 0, 0, this.currentAlpha*this.speedToBlanketRise*dt);
		if (this.BlanketOnCamera.transform.renderer.material.color.a <= 0.0f)
        {
            // Returning false clears fadeBlanket in Update, so the destroyed blanket is not
            // touched again.
            Destroy(this.BlanketOnCamera);
			return false;
        }
		return true;
	}
	
	public void startGame()
	{
		if (this.mainCamera != null)
		{
			this.mainCamera.enabled = true;
			// Follow and shake are disabled for the fly-in. Game() re-enables them when the
			// countdown ends.
			this.mainCamera.GetComponent<CameraMoveForTest>().enabled = false;
			this.mainCamera.GetComponent<ShakeCameraScript>().enabled = false;
			this.InterpolateStart(RaceController.getGlobalReference().CurrentRaceInfo.CameraOnStartMoveFrom,
			                  RaceController.getGlobalReference().CurrentRaceInfo.CameraOnStartMoveTo,
			                  RaceController.getGlobalReference().CurrentRaceInfo.CameraOnStartRotateFrom,
			                  RaceController.getGlobalReference().CurrentRaceInfo.CameraOnStartRotateTo,
			                  RaceController.getGlobalReference().CurrentRaceInfo.CameraOnStartIntarpolationTime);
			this.phaseStart = true;	
            this.timeToStart = RaceController.getGlobalReference().CurrentRaceInfo.CameraOnStartIntarpolationTime;
            this.fadeBlanket = true;            
		}
	}
	
	public void pauseGame()
	{
		// Only the vortex effect is switched off here. continueGame turns it back on only when its
		// IsEnabled reports true.
		this.mainCamera.GetComponent<VortexEffect>().enabled=false;
	}
	
	public void continueGame()
	{
		if(this.mainCamera.GetComponent<VortexEffect>().IsEnabled)
		{
			this.mainCamera.GetComponent<VortexEffect>().enabled=true;
		}
	}
	
	public void endGame()
	{
		if (this.mainCamera != null)
		{
			this.mainCamera.GetComponent<CameraMoveForTest>().enabled = false;
			this.mainCamera.GetComponent<ShakeCameraScript>().enabled = false;
			this.Interpolate(this.mainCamera.transform.position, RaceController.getGlobalReference().CurrentRaceInfo.CameraOnEndMoveFrom,
			                  RaceController.getGlobalReference().CurrentRaceInfo.CameraOnEndMoveTo,
							                      this.mainCamera.transform.rotation.eulerAngles,
			                  RaceController.getGlobalReference().CurrentRaceInfo.CameraOnEndRotateFrom,
			                  RaceController.getGlobalReference().CurrentRaceInfo.CameraOnEndRotateTo,
			                  RaceController.getGlobalReference().CurrentRaceInfo.CameraOnEndInterpolationTime);
			// Orbiting starts at once, in the same frames as the end interpolation.
			this.isRotateCamera = true;
		}
	}
	
			
	public void exit()
	{
		// Removes the handlers added in Awake for start, pause, continue, end, exit and field data
		// before destroying this object.
		this.myInterface.myStartGame -=startGame;
		this.myInterface.myPauseGame -=pauseGame;
		this.myInterface.myContinueGame -=continueGame;
		this.myInterface.myEndGame -=endGame;
		this.myInterface.myExit -=exit;
		this.myInterface.mySetFieldGameData -=setMyPositionAndData;
		this.mainCamera = null;			
		Destroy(this.gameObject);
	}
	
	public void setMyPositionAndData(Vector3 pos, float followModifier, float followDistance, float timeToBlanketRise, float fieldDistance, GameObject player, List<GameObject> enemys)
	{
		this.fieldDistance = fieldDistance;
		this.followModifier = followModifier;
        this.followDistance = followDistance;
		this.gameObject.transform.position = pos;
		// The fade rate is the start alpha per second of timeToBlanketRise. With a visible
		// blanket, a zero time makes the rate infinite, so the blanket vanishes on the first fade
		// frame.
		this.speedToBlanketRise = this.BlanketOnCamera.transform.renderer.material.color.a/timeToBlanketRise;
		this.currentAlpha = this.BlanketOnCamera.transform.renderer.material.color.a;
        this.player = player;
	    this.enemys = enemys;	
	}
}
