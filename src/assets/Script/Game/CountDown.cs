/*
 * Runs a 3-2-1-Go countdown by moving this object. startGame records the object's rest position
 * and scale, then throws it toward the camera and enlarges it. Each frame, Update flies it back to
 * rest, snaps it exactly into place, and plays a sound. After each quarter of the total time,
 * Update swaps the material and throws the object out again. startGame and Update share the timers
 * in the fields, and pauseGame and continueGame freeze Update and toggle the object's layer.
 */
using UnityEngine;

public class CountDown : MonoBehaviour
{
   
    public Material countDown3;
    public Material countDown2;
    public Material countDown1;
    public Material countDownGo;

    public Camera myCamera;

    /* Model Variables */
    private float stampDist = 1.1f;
    private float stampScale = 10f;
    /// <summary>
    /// Seconds each fly-in back to the rest pose lasts.
    /// </summary>
    private float stampTimeToCountDownOriginal = 0.5f;

    /// <summary>
    /// Per-second rates that bring the stamp from its thrown pose back to rest in
    /// stampTimeToCountDownOriginal seconds.
    /// </summary>
    private Vector3 stampTimeDelayPosition = new Vector3();
    private Vector3 stampTimeDelayScale = new Vector3();
    private Vector3 stampDistance = new Vector3();
    private Vector3 stampCountDownOriginalPosition = new Vector3();
    private Vector3 stampCountDownOriginalScale = new Vector3();

    private float countDownTimeFull;
    private float countDownTimeOriginal;
    private float countDownTime;
    private float wait;
    private bool startCountDown;
    private float stampTimeToCountDown;
    /// <summary>
    /// Index of the current stamp; it also indexes audioRepo.countDown, so that array needs an
    /// entry for each index reached, 0 to 3.
    /// </summary>
    private int stampMaterial;
    /// <summary>
    /// Makes the snap and sound happen once per stamp, right after its fly-in ends.
    /// </summary>
    private bool doItOnce = true;
    private bool ispaused;

    private AudioClipRepository audioRepo;


    void Start()
    {

    }

    void Update()
    {
        #region Safeguard

        // Fetched lazily here, since Start does nothing.
        if (this.audioRepo == null)
        {
            this.audioRepo = AudioClipRepository.getInstance();
        }
        #endregion
        #region Model
        if (!ispaused)
        {
            // The first wait is a quarter minus the fly-in time; if a quarter is under 0.5 s, the
            // wait starts negative and counting begins at once.
            if (wait < 0)
            {
                if (startCountDown)
                {
                    countDownTimeFull -= Time.deltaTime;
                    countDownTime -= Time.deltaTime;
                    stampTimeToCountDown -= Time.deltaTime;

                    // Fly-in: subtracting rate times deltaTime only approximates the rest pose, so
                    // the snap below sets it exactly.
                    if (stampTimeToCountDown > 0.0f)
                    {
                        gameObject.transform.position -= stampTimeDelayPosition * Time.deltaTime;
                        gameObject.transform.localScale -= stampTimeDelayScale * Time.deltaTime;
                    }
                    else
                    {
                        // With startGame(4) a quarter is 1 s, so each stamp flies in for 0.5 s and
                        // rests for 0.5 s, and then this branch shows the next material.
                        if (countDownTime < 0)
                        {
                            stampMaterial++;

                            switch (stampMaterial)
                            {
                                case 0:
                                    gameObject.transform.renderer.material = countDown3;
                                    break;
                                case 1:
                                    gameObject.transform.renderer.material = countDown2;
                                    break;
                                case 2:
                                    gameObject.transform.renderer.material = countDown1;
                                    break;
                                case 3:
                                    gameObject.transform.renderer.material = countDownGo;
                                    break;
                            }

                            // Re-throws from the snapped rest pose, so the offset and scale match
                            // those the rates were computed from.
                            gameObject.transform.position += stampDistance;
                            gameObject.transform.localScale *= stampScale;

                            countDownTime = countDownTimeOriginal;
                            stampTimeToCountDown = stampTimeToCountDownOriginal;

                            doItOnce = true;
                        }
                        else
                        {
                            if (doItOnce)
                            {
                                gameObject.transform.position = stampCountDownOriginalPosition;
                                gameObject.transform.localScale = stampCountDownOriginalScale;
                                doItOnce = false;
                                audioRepo.playAudioSource(audioRepo.countDown[stampMaterial], false, AudioType.EFFECTS);
                            }
                        }
                    }

                    // After the full time, e.g. 4 s past the wait, the stamp is parked at rest and
                    // Update stops acting.
                    if (countDownTimeFull < 0)
                    {
                        gameObject.layer = 0;
                        startCountDown = false;
                        gameObject.transform.position = stampCountDownOriginalPosition;
                    }
                }
            }
            else
            {
                wait -= Time.deltaTime;
            }
        }
        #endregion
    }

    /// <summary>
    /// Splits the full time into four equal quarters, one per stamp.
    /// </summary>
    public void startGame(float countDownTimeFull)
    {
        stampMaterial = 0;

        this.countDownTimeFull = countDownTimeFull;
        this.countDownTimeOriginal = countDownTimeFull / 4f;

        this.countDownTime = countDownTimeOriginal;//init

        this.wait = countDownTimeOriginal - stampTimeToCountDownOriginal;
        this.startCountDown = true;

        // Copies the rest pose before the throw below changes it.
        stampCountDownOriginalPosition = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
        stampCountDownOriginalScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        stampDistance = myCamera.transform.position - gameObject.transform.position;
        stampDistance *= stampDist;
        gameObject.transform.position += stampDistance;
        gameObject.transform.localScale *= stampScale;

        stampTimeToCountDown = stampTimeToCountDownOriginal;

        // E.g. a stampDistance of 2.2 units over 0.5 s gives 4.4 units per second.
        stampTimeDelayPosition = stampDistance / stampTimeToCountDown;
        stampTimeDelayScale = (gameObject.transform.localScale - stampCountDownOriginalScale) / stampTimeToCountDown;

        // Layer 8 while counting; pauseGame and the end of the countdown set layer 0.
        gameObject.layer = 8;
    }

    public void pauseGame()
    {
        if (gameObject != null)
        {
            gameObject.layer = 0;
            ispaused = true;
        }
    }

    /// <summary>
    /// Restores layer 8 only while the countdown runs, so resuming after it finished keeps layer 0.
    /// </summary>
    public void continueGame()
    {
        if (gameObject != null)
        {
            if (startCountDown)
            {
                gameObject.layer = 8;
            }

            ispaused = false;
        }
    }
}
