/*
 * Shows one race of a tournament as a card in the race menu. The container sets Locked, starCount
 * and levelNumber before calling Initialize, which sets the button's lock state, the star snails
 * and the level label. Update then waits until the label has a mesh builder before applying
 * fontRenderQueue once. IsCurrent turns on the glow, and OnPositioningInTable animates the card
 * from the container's spawn point into its table slot.
 */
using UnityEngine;
using AssemblyCSharp.DBObj;
using AssemblyCSharp;
using System;

public class RaceCard : MonoBehaviour {
    [NonSerialized]
    public bool Locked;
    [NonSerialized]
    public int starCount = 0;
    [NonSerialized]
    public int levelNumber = 0;

    public RaceInfo raceInfo;
    
    public TLabel levelLabel;
    public int fontRenderQueue;

    public BaseThreeStateButton snail1;
    public BaseThreeStateButton snail2;
    public BaseThreeStateButton snail3;
    public ParticleEmitter glow;
	
	public ThreeStateUVButton Button{
		get{
			return this.GetComponent<ThreeStateUVButton>();
		}
	}
    public bool doRefreshLabels;
    private bool doInitializeMeshBuilder = false;
    private bool isCurrent;
    public bool IsCurrent
    {
        get { return this.isCurrent; }
        // Setting false only records the flag; it does not switch an active glow off.
        set { 
            this.isCurrent = value;
            if(this.isCurrent)
            {
                this.glow.gameObject.active = true;
                this.glow.emit = true;
            }
        }
    }
    void Update()
    {
        // The label's mesh builder may not exist right after the text is set, so this check
        // repeats each frame until it does, then the flag stops further checks.
        if (this.doInitializeMeshBuilder && this.levelLabel.getMeshBuilderObject() != null)
        {
            this.levelLabel.RenderQueue = this.fontRenderQueue;
            this.doInitializeMeshBuilder = false;
        }
        
    }
    
	// Use this for initialization
	public void Initialize(RaceInfo info) {
		this.raceInfo = info;

        this.Button.ButtonState = this.Locked ? ButtonState.Locked : ButtonState.Enabled;
        this.SetStars();
        // The glow starts hidden, and only IsCurrent turns it back on.
        this.glow.gameObject.active = false;
        if (!this.Locked)
        {
            this.levelLabel.Text = this.levelNumber.ToString();
            this.doInitializeMeshBuilder = true;
        }
        
	}

    private void SetStars()
    {
        this.snail1.renderer.enabled = !Locked;
        this.snail2.renderer.enabled = !Locked;
        this.snail3.renderer.enabled = !Locked;
        this.levelLabel.enabled = !Locked;
        // Locked cards hide all three snails and the label, and they keep whatever button states
        // the snails already had.
        if (this.Locked)
            return;
        
        // starCount sets how many snails from the left are enabled; for example, 2 enables the
        // first two. Values above 3 show all three, and negative values match no branch and leave
        // the states unchanged.
        if (starCount == 0)
        {
            this.snail1.ButtonState = ButtonState.Disabled;
            this.snail2.ButtonState = ButtonState.Disabled;
            this.snail3.ButtonState = ButtonState.Disabled;
        }
        else if(starCount == 1)
        {
            this.snail1.ButtonState = ButtonState.Enabled;
            this.snail2.ButtonState = ButtonState.Disabled;
            this.snail3.ButtonState = ButtonState.Disabled;
        }
        else if (starCount == 2)
        {
            this.snail1.ButtonState = ButtonState.Enabled;
            this.snail2.ButtonState = ButtonState.Enabled;
            this.snail3.ButtonState = ButtonState.Disabled;
        }
        else if (starCount > 2)
        {
            this.snail1.ButtonState = ButtonState.Enabled;
            this.snail2.ButtonState = ButtonState.Enabled;
            this.snail3.ButtonState = ButtonState.Enabled;
        }
        
    }

    private void OnPositioningInTable(Vector3 position)
    { 
        RaceCardContainer cardCont = RaceCardContainer.Instance;
        // The card jumps to the spawn point but takes the target's local y, so the elastic tween
        // to the local target changes only x and z.
        transform.position = RaceCardContainer.Instance.raceCardSpawnPosition.position;
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, position.y, this.transform.localPosition.z);
        iTween.MoveTo(this.gameObject,iTween.Hash(
            "position", position,
            "time", cardCont.animationAttribs.raceCardMoveTime,
            "easeType", iTween.EaseType.easeOutElastic,
            "islocal", true));

        var degrees = UnityEngine.Random.Range(cardCont.animationAttribs.raceCardRotationRndMin, cardCont.animationAttribs.raceCardRotationRndMax);
        var time = UnityEngine.Random.Range(cardCont.animationAttribs.raceCardPunchTimeRndMin, cardCont.animationAttribs.raceCardPunchTimeRndMax);
        iTween.PunchRotation(this.gameObject,iTween.Hash(
            "y",degrees,
            "time",time,
            "delay", cardCont.animationAttribs.raceCardPunchDelay,
            "islocal", true));
    }
}
