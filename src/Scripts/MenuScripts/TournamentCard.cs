/*
 * Shows one tournament in the menu: locked, with a bronze, silver or gold locket and a chain, or
 * open, with its snail icon and an acquired/maximum star score. Initialize decides whether the
 * tournament is open, stores the info and then applies the lock state. SetLocked in turn calls
 * SetLockImage, which picks the locket from RequiredBoost. The card's button is fetched lazily
 * from the same GameObject.
 */
using System.Linq;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using UnityEngine;

public class TournamentCard : MonoBehaviour
{
    [System.Serializable]
    public class Lockets
    {
        public UVUtils.AtlasImagePosition locketBronze;
        public UVUtils.AtlasImagePosition locketSilver;
        public UVUtils.AtlasImagePosition locketGold;
    }

    public TournamentInfo tournamentInfo;
    public TLabel scoreLabel;
    public GameObject snailIcon;
    public bool doInitializeMeshBuilder = false;
    public ParticleEmitter highlightParticle;
    public MeshRenderer lockContainer;
    public Lockets lockets;
    public GameObject lockChain;

    private ThreeStateUVButton button;
    public ThreeStateUVButton Button
    {
        get
        {
            if (this.button == null)
            {
                this.button = this.gameObject.GetComponent<ThreeStateUVButton>();
            }
            return this.button;
        }
    }

    public bool Locked
    {
        get { return !this.tournamentInfo.IsOpen; }
    }

    void Update()
    {
        if (doInitializeMeshBuilder)
        {
            doInitializeMeshBuilder = false;
        }
    }
    
    public void Initialize(TournamentInfo info)
    {
        TournamentControl t = TournamentControl.getInstance();
        TournamentInfo originalTourneyInfo = null;
        try
        {
            // Matches by name against the tournaments held by TournamentControl; FirstOrDefault
            // gives null when no name matches.
            originalTourneyInfo = t.Tournaments.Values.Where(a => a.Name == info.Name).FirstOrDefault();
        }
        catch (System.ArgumentNullException)
        {
            UnityEngine.Debug.LogWarning("Nem talaltuk meg az " + info.Name + " nevu tournamentet");
            originalTourneyInfo = null;
        }
        // The card is open when the current snail's part code at index 4 is at least
        // RequiredBoost, or when a tournament of that name exists and was originally open.
        // Example: RequiredBoost 2 with part code 1 stays locked unless OriginalIsOpen is set.
        if (originalTourneyInfo != null) info.IsOpen = info.RequiredBoost <= MenuPlayer.getMenuPlayerInstance().CurrentSnail.PartCodes[4] || originalTourneyInfo.OriginalIsOpen;
        else info.IsOpen = info.RequiredBoost <= MenuPlayer.getMenuPlayerInstance().CurrentSnail.PartCodes[4];

        this.tournamentInfo = info;
        // Each card gets its own render id built from its GameObject name, e.g. FontBuilder_Card3
        // for an object named Card3.
        this.scoreLabel.MeshBuilderRenderId = string.Format("FontBuilder_{0}", this.gameObject.name);
        this.doInitializeMeshBuilder = true;
        this.SetLocked(this.Locked);
    }

    private void SetLocked(bool doLock)
    {
        // A locked card hides the icon and score and shows the lock and chain; the score mesh may
        // not exist yet, hence the null check.
        this.snailIcon.renderer.enabled = !doLock;

        if (this.scoreLabel.getMeshBuilderObject() != null) this.scoreLabel.getMeshBuilderObject().renderer.enabled = !doLock;

        this.lockContainer.gameObject.renderer.enabled = doLock;
        this.lockChain.active = doLock;

        if (doLock)
        {
            this.Button.ButtonState = ButtonState.Enabled;
        }
        else
        {
            this.Button.ButtonState = ButtonState.Enabled;
            TournamentInfo actualInfo;
            // The score comes either from the passed info itself or from the RacesDB entry stored
            // under the key whose TournamentControl value is this exact tournamentInfo object.
            if (MenuPlayer.getMenuPlayerInstance().getPlayerScoreFromReference) actualInfo = this.tournamentInfo;
            else
            {
                int tourneyID = TournamentControl.getInstance().Tournaments.Where(x => x.Value == this.tournamentInfo).First().Key;
                actualInfo = RacesDB.getInstance().load()[tourneyID];
            }

            // Shows acquired stars over the maximum, e.g. 4/9.
            this.scoreLabel.Text = string.Format("{0}/{1}", actualInfo.GetAcquiredTournamentStars(), this.tournamentInfo.GetMaximumTournamentStars());
        }
        this.SetLockImage();
    }

    private void SetLockImage()
    {
        // RequiredBoost 1 to 3 selects the bronze, silver or gold locket image; 0 or any other
        // value disables the lock renderer.
        switch (this.tournamentInfo.RequiredBoost)
        {
            case 0: this.lockContainer.enabled = false; break;
            case 1: this.lockContainer.GetComponent<UVSetter>().SetUVs(this.lockets.locketBronze); break;
            case 2: this.lockContainer.GetComponent<UVSetter>().SetUVs(this.lockets.locketSilver); break;
            case 3: this.lockContainer.GetComponent<UVSetter>().SetUVs(this.lockets.locketGold); break;
            default: this.lockContainer.enabled = false; break;
        }
    }
}
