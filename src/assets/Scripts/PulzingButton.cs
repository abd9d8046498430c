/*
 * Animates a button with two optional effects after separate start delays: flashing, which
 * alternately hides it by scaling to zero and restores it, and impulse, which nudges its local
 * position along the start-to-end direction and back. Each effect either runs without pause or,
 * when its Continues flag is false, alternates between active and idle windows of equal length.
 * The scale and position captured in Start are restored whenever a window flips.
 */
using UnityEngine;

public class PulzingButton : MonoBehaviour
{

    public bool isFlashing = false;
    public bool isFlashingContinues = false;
    public bool isImpulseContinues = false;
    public bool isImpulse = false;

    Vector3 mySize;
    Vector3 myPosition;

    public bool MainMenu = false;
    public bool Achievements = false;
    public bool Options = false;
    public bool Store = false;
    public bool Credits = false;
    public bool CharacterSelect = false;
    public bool CharacterCreate = false;
    public bool CharacterSheet = false;
    public bool SkillTree = false;
    public bool Skill = false;
    public bool Attributes = false;
    public bool Customize = false;
    public bool SkirmishSetup = false;
    public bool Results = false;

    public Vector3 startPosition = new Vector3();
    public Vector3 endPosition = new Vector3();

    //impuls

    bool isPulsingNow = false;
    float currentTimePulsing = 0f;
    float currentTimeBetweenPulsing = 0f;

    //flash
    float currentTimeFlashing = 0f;
    float currentTimeBetweenFlashing = 0f;
    bool isFlashingNow = false;

    public float timeToStartFlashing = 3;
    public float timeToStartPulzing = 3;
    public float speadOfPulse = 0.2f;
    public float speadBeatweenTwofPulse = 0.2f;
    public float speadOfFlashing = 0.2f;
    public float speadBeatweenTwofFlash = 0.2f;
    bool isVisible = true;


    // Use this for initialization
    void Start ()
    {

        // Copies of the starting scale and position that flashing and impulse return the button
        // to.
        mySize = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        myPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
    }

    void Update()
    {
        //before start timer
        if (timeToStartPulzing > 0 || timeToStartFlashing > 0)
        {
            // Both delays count down together until both reach zero; each effect starts once its
            // own delay has gone below zero.
            timeToStartPulzing -= (Time.deltaTime);
            timeToStartFlashing -= (Time.deltaTime);
        }

        //flash
        if (isFlashing && timeToStartFlashing < 0)
        {
            //continues function
            if (isFlashingContinues)
            {
                flashing();              
            }
            //non continues function => look for interval
            else
            {
                // With speadBeatweenTwofFlash 0.2, flashing runs for 0.2 s, then the scale is
                // restored and it idles for 0.2 s, and so on.
                currentTimeBetweenFlashing += Time.deltaTime;
                if (currentTimeBetweenFlashing > speadBeatweenTwofFlash)
                {
                    currentTimeBetweenFlashing = 0;
                    gameObject.transform.localScale = new Vector3(mySize.x, mySize.y, mySize.z);
                    isFlashingNow = !isFlashingNow;
                }

                if (isFlashingNow)
                {
                    flashing();
                }
            }
        }

        //impuls
        if (isImpulse && timeToStartPulzing < 0)
        {
            //continues function
            if (isImpulseContinues)
            {
                pulsing();
            }
            //non continues function => look for interval
            else
            {
                // Same windowing for the impulse; the position is reset each time the window
                // flips.
                currentTimeBetweenPulsing += Time.deltaTime;
                if (currentTimeBetweenPulsing > speadBeatweenTwofPulse)
                {
                    currentTimeBetweenPulsing = 0;
                    gameObject.transform.localPosition = new Vector3(myPosition.x, myPosition.y, myPosition.z);
                    isPulsingNow = !isPulsingNow;
                }

                if (isPulsingNow)
                {
                    pulsing();
                }
            }
        }
    }

    private void flashing()
    {
        currentTimeFlashing += Time.deltaTime;

        // Every speadOfFlashing seconds the button toggles between zero scale and its original
        // scale; isVisible tracks which one is shown.
        if (currentTimeFlashing >= speadOfFlashing)
        {
            if (isVisible)
            {
                gameObject.transform.localScale = new Vector3(0, 0, 0);
                currentTimeFlashing = 0;
            }
            else
            {
                gameObject.transform.localScale = new Vector3(mySize.x, mySize.y, mySize.z);
                currentTimeFlashing = 0;
            }
            isVisible = !isVisible;
        }
    }

    private void pulsing()
    {
        currentTimePulsing += Time.deltaTime;
        // Only the direction of endPosition minus startPosition is used: each half of speadOfPulse
        // moves about one local unit out, then back. With speadOfPulse 0.2 and 0.02 s frames, each
        // frame moves 0.2 units for five frames each way.
        if (currentTimePulsing < (speadOfPulse / 2f))
        {
            Vector3 dirc = endPosition - startPosition;
            dirc.Normalize();
            dirc *= (Time.deltaTime / (speadOfPulse / 2f));
            gameObject.transform.localPosition += dirc;

        }

        if (currentTimePulsing > (speadOfPulse / 2f) && currentTimePulsing < (speadOfPulse))
        {
            Vector3 dirc = startPosition - endPosition;
            dirc.Normalize();
            dirc *= (Time.deltaTime / (speadOfPulse / 2f));
            gameObject.transform.localPosition += dirc;

        }

        // Snapping back to the saved position removes drift left by uneven frame times.
        if (currentTimePulsing > speadOfPulse)
        {
            currentTimePulsing = 0;
            gameObject.transform.localPosition = new Vector3(myPosition.x, myPosition.y, myPosition.z);
        }
    }

}
