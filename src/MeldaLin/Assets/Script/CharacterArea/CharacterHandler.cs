/*
 * Shows the player's snails on an arc of a circle and lets a horizontal mouse drag rotate them,
 * making the snail nearest the front angle the current one. Initialize loads every snail, clones
 * up to five avatars from prototypes at fixed angles and labels each one with its name and level.
 * Each frame DoUpdate staggers their idle animations and moves all avatars together during a drag.
 * It also moves avatars that pass one end of the arc to the other end with the neighbouring
 * snail's data. After release it eases the row until the nearest avatar sits at deltaAngle.
 * Positions are angles in degrees.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using System;
using AssemblyCSharp.Reference;
using AssemblyCSharp.DBObj;


public class CharacterHandler : MonoBehaviour
{
    /// <summary>
    /// Pairs a loaded snail with its index in load order; that index is the ID the avatars refer
    /// to.
    /// </summary>
    private class SnailToShow
    {
        private int id;

        private Snails mySnail = new Snails();
        public SnailToShow(Snails s, int i)
        {
            mySnail = s;
            id = i;
        }
        public int ID { get { return id; } set { id = value; } }
        public Snails MySnail { get { return mySnail; } set { mySnail = value; } }
    }

    /// <summary>
    /// One on-screen snail clone and its name table, placed by an angle on the circle; ID says
    /// which snail it shows, while IDShow is the slot it was created for.
    /// </summary>
    private class SnailToShowAvatar
    {
        private int idShow;

        private int id;

        private float position;

        private GameObject showingSnail;

        private GameObject snailTable;

        /// <summary>
        /// Offsets that lift the name table above the parent's height and shift it slightly along
        /// x.
        /// </summary>
        private float tableDelta = 10.0f, tableXCorrector = 1.1f;

        /// <summary>
        /// Seconds left before the idle animation starts; StartAnimation counts it down.
        /// </summary>
        private float timeToStartAnimation;

        public SnailToShowAvatar(GameObject s, GameObject t, int i, int ish, float p, float atime)
        {
            showingSnail = s;
            snailTable = t;
            id = i;
            idShow = ish;
            position = p;
            timeToStartAnimation = atime;
        }

        /// <summary>
        /// Builds an avatar with no snail assigned (ID -1) at angle 0.
        /// </summary>
        public SnailToShowAvatar(GameObject s, GameObject t)
        {
            showingSnail = s;
            snailTable = t;
            id = -1;
            position = 0.0f;
        }

        public int IDShow { get { return idShow; } set { idShow = value; } }
        public int ID { get { return id; } set { id = value; } }
        public GameObject ShowingSnail { get { return showingSnail; } set { showingSnail = value; } }
        public GameObject SnailTable { get { return snailTable; } set { snailTable = value; } }
        public float Position { get { return position; } set { position = value; } }

        /// <summary>
        /// Places the snail on the circle of radius R around middle at the stored angle, with 0
        /// degrees along +x and 90 along +z, keeping its parent's height; angle 270 puts it at
        /// middle minus R on z. The table follows with its offsets and its text is redrawn.
        /// </summary>
        public void MoveToAngle(Vector3 middle, float R)
        {
            float x = middle.x + Mathf.Cos(Mathf.Deg2Rad * position) * R;
            float z = middle.z + Mathf.Sin(Mathf.Deg2Rad * position) * R;

            showingSnail.transform.position = new Vector3(x, showingSnail.transform.parent.position.y, z);

            snailTable.transform.position = new Vector3(x + tableXCorrector, snailTable.transform.parent.position.y + tableDelta, z);

            SnailTable.GetComponentInChildren<TextBoxBehaviour>().forceRedraw();
        }

        /// <summary>
        /// Turns the snail about the vertical axis to face lookat: acos of the z part over the flat
        /// length gives 0 to 180 degrees from +z, and a negative x mirrors that into 180 to 360,
        /// e.g. v = (-1, 0, 0) gives 90, then 270.
        /// </summary>
        public void LookingTo(Vector3 lookat)
        {
            float degree;

            Vector3 v = (lookat - showingSnail.transform.position);

            degree = Mathf.Rad2Deg * Mathf.Acos(v.z / Mathf.Sqrt(Mathf.Pow(v.x, 2) + Mathf.Pow(v.z, 2)));

            if (v.x < 0)
            {
                degree = 360 - degree;
            }

            showingSnail.transform.rotation = Quaternion.Euler(0, degree, 0);
        }

        /// <summary>
        /// Counts the delay down by dt; once it is below zero, starts the animation if it is not
        /// playing and returns true on this and every later call.
        /// </summary>
        public bool StartAnimation(float dt)
        {
            timeToStartAnimation -= dt;
            if (timeToStartAnimation < 0)
            {
                if (!showingSnail.animation.isPlaying)
                {
                    showingSnail.animation.Play();
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Number of loaded snails; while it is zero Update does nothing.
    /// </summary>
    private int snailCount;

    private List<SnailToShow> mySnails = new List<SnailToShow>();

    private List<SnailToShowAvatar> visibleSnails = new List<SnailToShowAvatar>();

    /// <summary>
    /// Avatars on screen: equal to snailCount for one or two snails, otherwise five, so with three
    /// or four snails some snails appear twice.
    /// </summary>
    private int visibleSnailCount = 5;

    public GameObject MiddleOfTheCircle;

    public GameObject nameTablePrototype;

    public GameObject prototype;

    public GameObject lookAtTo;

    //forgatas miatt
    public float Radius = 50.0f;

    /// <summary>
    /// Angle in degrees between neighbouring avatars.
    /// </summary>
    public float snailDistance = 17.5f;

    //a legtobbszor 270 fokon fog megallni
    public float deltaAngle = 270.0f;

    /// <summary>
    /// Starting angles of the avatar slots, alternating below and above deltaAngle.
    /// </summary>
    public float[] actualPoints;

    /// <summary>
    /// ID of the selected snail, set from the avatar nearest deltaAngle while dragging and on
    /// release.
    /// </summary>
    private int currentSnail;

    /// <summary>
    /// IDShow of that same avatar, used on release to find which avatar to ease into place.
    /// </summary>
    private int currentSnailVisible;

    /// <summary>
    /// Angle still to travel to bring the current avatar onto deltaAngle; shrinks each frame while
    /// correctSnails is set.
    /// </summary>
    private float mitigation;

    private bool correctSnails;

    /// <summary>
    /// Lowest and highest starting slot angles; an avatar beyond either by more than snailDistance
    /// is wrapped to the other end.
    /// </summary>
    private float firstActualPoint;

    private float lastActualPoint;

    private MenuHandler menuHandler;

    private static CharacterHandler singleton_instance;

    /// <summary>
    /// Mouse position from the previous drag frame, giving the per-frame x movement.
    /// </summary>
    private Vector3 lastmouse = Vector3.zero;

    private bool inMove = false;

    /// <summary>
    /// Set until the first press of a drag, so lastmouse is seeded only once per drag.
    /// </summary>
    private bool first = true;

    public float speed = 1.0f, mitigationSpeed = 1.0f;

    /// <summary>
    /// Remaining angle in degrees below which easing stops.
    /// </summary>
    private float epsilonMitigation = 0.5f;

    public float animationStartTimeMin = 0.5f;

    public float animationStartTimeMax = 2.5f;

    /// <summary>
    /// Set once every avatar's animation has started; after that the delays are no longer checked.
    /// </summary>
    private bool allAnimationStarted;

    /// <summary>
    /// Finds the loaded snail whose ID is currentSnail, or null if there is none.
    /// </summary>
    public Snails CurrentSnail 
    {
        get
        {
            foreach (SnailToShow sts in mySnails)
            {
                if (sts.ID == currentSnail)
                {
                    return sts.MySnail;
                }
            }
            return null;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the newest handler as the singleton; the older one's component is destroyed.
        if (singleton_instance == null)
        {
            singleton_instance = this;
        }
        else
        {
            Destroy(singleton_instance);
            singleton_instance = this;
        }

        // When MenuHandler.GetInstance throws, the carousel initializes itself here; otherwise
        // Start does not call Initialize.
        try
        { 
            menuHandler = MenuHandler.GetInstance();
        }
        catch (Exception)
        {
            Debug.Log("MenuHandler not found!");

            Initialize();
        }
    }

    public void Initialize()
    {
        //betoltjuk az osszes csigat
        int id = 0;

        // Rebuilding from an empty list keeps repeated calls from duplicating entries.
        mySnails.Clear();

        foreach (Snails s in Snails.loadAllSnails())
        {
            mySnails.Add(new SnailToShow(s, id));

            // The snail whose name matches the menu player's current snail becomes the selection;
            // with duplicate names the last match wins, and with no match currentSnail keeps its
            // previous value.
            if (s.Name == MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name)
            {
                currentSnail = id;
            }

            id += 1;
        }

        snailCount = mySnails.Count;

        if (snailCount <= 2)
        {
            visibleSnailCount = snailCount;
        }
        else
        {
            visibleSnailCount = 5;
        }


        //ha van legalabb egy csigankant, akkor azt be kell toltenunk
        if (snailCount > 0)
        {
            // Old clones are destroyed at once, so they are gone before the new set is built.
            foreach (SnailToShowAvatar sa in visibleSnails)
            {
                DestroyImmediate(sa.ShowingSnail);
                DestroyImmediate(sa.SnailTable);
            }

            visibleSnails.Clear();

            actualPoints = new float[visibleSnailCount];

            bool evn = false;
            int n = 0;
            firstActualPoint = deltaAngle;
            lastActualPoint = deltaAngle;
            // With the defaults the five slot angles come out as 270, 287.5, 252.5, 305 and 235,
            // giving firstActualPoint 235 and lastActualPoint 305.
            for (int i = 0; i < visibleSnailCount; ++i)
            {
                //szukseges indexek
                if (evn)
                {
                    actualPoints[i] = deltaAngle + ((float)n) * snailDistance;
                    lastActualPoint = actualPoints[i];
                }
                else
                {
                    actualPoints[i] = deltaAngle - ((float)n) * snailDistance;
                    firstActualPoint = actualPoints[i];
                    n += 1;
                }
                evn = !evn;
            }

            //aktivaljuk a prototype-objektumokat
            nameTablePrototype.SetActiveRecursively(true);
            prototype.SetActiveRecursively(true);


            //instantiate
            createSnail(visibleSnailCount);
        }   //ha nincs egy csiga se, akkor sem kell nekunk semmi
        // The prototypes were switched on only for cloning so that the clones start active;
        // switching them off here keeps the prototypes themselves hidden.
        nameTablePrototype.SetActiveRecursively(false);
        prototype.SetActiveRecursively(false);


        //beallitjuk a csigakat, hogy ne koszoljenek minket
        foreach (SnailToShowAvatar nsa in visibleSnails)
        {
            // Sets the initial facing, since createSnail only places the avatars.
            nsa.LookingTo(lookAtTo.transform.position);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (snailCount > 0)
        {
            // Runs when there is no MenuHandler, or when there is one and the character select
            // scene is loaded.
            if ((menuHandler == null) || (menuHandler.LoadedScene == menuHandler.characterSelectSceneId))
            {
                DoUpdate();
            }
        }   //ha valahonnan meg akar csigakat szereltetni, akkor azt meg tehesse...
    }

    private void DoUpdate()
    {
        if (!allAnimationStarted)
        {
            // Counts the avatars whose delay has run out; once all of them have started, the check
            // is skipped from then on.
            int i = 0;
            foreach (SnailToShowAvatar nsa in visibleSnails)
            {
                if (nsa.StartAnimation(Time.deltaTime))
                {
                    i += 1;
                }
            }
            if (i == visibleSnails.Count)
            {
                allAnimationStarted = true;
            }
        }

        if (inMove)
        {
            // Mouse movement as a fraction of screen width becomes an angle: dragging across half
            // the screen with five avatars, snailDistance 17.5 and speed 1 turns the row by 43.75
            // degrees.
            float dx = Input.mousePosition.x - lastmouse.x;
            dx = dx / Screen.width;
            lastmouse = Input.mousePosition;

            float dangle = visibleSnails.Count * snailDistance * dx * speed;


            // With three or more snails the row can turn freely, because avatars are recycled at
            // the ends.
            if (snailCount > 2)
            {
                foreach (SnailToShowAvatar nsa in visibleSnails)
                {
                    nsa.Position += dangle;
                    nsa.MoveToAngle(MiddleOfTheCircle.transform.position, Radius);
                    nsa.LookingTo(lookAtTo.transform.position);
                }

                refreshVisibleSnails();
            }
            else
            {
                // With one or two snails nothing is recycled, so the row is kept within deltaAngle
                // plus or minus snailDistance (252.5 to 287.5 by default); if any avatar would
                // leave that range, the whole step is undone.
                float we = deltaAngle - snailDistance;
                float wr = deltaAngle + snailDistance;

                bool kilepo = false;

                foreach (SnailToShowAvatar nsa in visibleSnails)
                {
                    nsa.Position += dangle;

                    if ((nsa.Position < we) || (nsa.Position > wr))
                    {
                        kilepo = true;
                    }

                    nsa.MoveToAngle(MiddleOfTheCircle.transform.position, Radius);
                    nsa.LookingTo(lookAtTo.transform.position);
                }

                if (kilepo)
                {
                    foreach (SnailToShowAvatar nsa in visibleSnails)
                    {
                        nsa.Position -= dangle;
                        nsa.MoveToAngle(MiddleOfTheCircle.transform.position, Radius);
                        nsa.LookingTo(lookAtTo.transform.position);
                    }
                }
            }
            // The selection follows the drag, so it is already up to date before release.
            refreshCurrentSnail();
        }
        else
        {
            if (correctSnails)
            {
                // Each frame covers mitigation times dt times mitigationSpeed, so motion slows as
                // the target nears; 10 degrees left with dt 0.02 and speed 1 moves 0.2 and leaves
                // 9.8.
                float doit = mitigation * Time.deltaTime * mitigationSpeed;
                foreach (SnailToShowAvatar nsa in visibleSnails)
                {
                    nsa.Position += doit;
                    nsa.MoveToAngle(MiddleOfTheCircle.transform.position, Radius);
                    nsa.LookingTo(lookAtTo.transform.position);
                }

                mitigation -= doit;

                // Stops within epsilonMitigation, which leaves up to half a degree uncorrected by
                // default.
                if (Mathf.Abs(mitigation) <= epsilonMitigation)
                {
                    correctSnails = false;
                }
            }
        }
    }

    void OnMouseDown()
    {
        mousedown();
    }

    void OnMouseUp()
    {
        mouseup();
    }

    /// <summary>
    /// A drag only starts when there are at least two snails.
    /// </summary>
    public void mousedown()
    {
        if (mySnails.Count > 1)
        {
            inMove = true;

            if (first)
            {
                lastmouse = Input.mousePosition;
                first = false;
            }
        }
    }

    public void mouseup()
    {
        if (mySnails.Count > 1)
        {
            inMove = false;
            first = true;

            correctSnails = true;

            refreshCurrentSnail();

            foreach (SnailToShowAvatar nsa in visibleSnails)
            {
                if (nsa.IDShow == currentSnailVisible)
                {
                    // The easing target is the angle that brings the avatar nearest deltaAngle
                    // exactly onto it; an avatar at 262 gives a mitigation of 8.
                    mitigation = deltaAngle - nsa.Position;   //nem mindegy hogy kerdes, vagy +/- deltaAngle
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Picks the avatar closest to deltaAngle; on a tie the earlier one in the list is kept, and
    /// with no avatars the selection is unchanged.
    /// </summary>
    public void refreshCurrentSnail()
    {
        float w = 1e10f;

        foreach (SnailToShowAvatar nsa in visibleSnails)
        {
            if (Mathf.Abs(nsa.Position - deltaAngle) < w)
            {
                currentSnail = nsa.ID;
                currentSnailVisible = nsa.IDShow;
                w = Mathf.Abs(nsa.Position - deltaAngle);
            }
        }
    }

    /// <summary>
    /// Wraps each avatar that went past either end of the slot range to the opposite end, carrying
    /// over the overshoot. It then loads the snail that follows, in load order, the one now at that
    /// end.
    /// </summary>
    private void refreshVisibleSnails()
    {
        foreach (SnailToShowAvatar nsa in visibleSnails)
        {
            if (nsa.Position < (firstActualPoint - snailDistance))
            {
                // Taken before this avatar moves, so it names the snail currently nearest the high
                // end.
                int x1 = getLastVisibleSnail();

                // With the defaults, an avatar at 215 lies 2.5 below the 217.5 limit and reappears
                // at 305 minus 2.5, that is 302.5.
                nsa.Position = lastActualPoint - Mathf.Abs(nsa.Position - (firstActualPoint - snailDistance));

                nsa.MoveToAngle(MiddleOfTheCircle.transform.position, Radius);

                // Takes the snail after x1 in mySnails; if x1 is the last entry, cs stays the
                // first snail, which wraps the list.
                bool sul = false;
                int cs = mySnails[0].ID;

                foreach (SnailToShow snts in mySnails)
                {
                    if (sul)
                    {
                        cs = snts.ID;
                        break;
                    }
                    if (x1 == snts.ID)
                    {
                        sul = true;
                    }
                }
                refreshVisibleSnail(nsa, cs);
            }

            if (nsa.Position > (lastActualPoint + snailDistance))
            {
                int x1 = getFirstVisibleSnail();

                // Mirror of the case above: past 322.5 by default, the overshoot is added to
                // firstActualPoint.
                nsa.Position = firstActualPoint + Mathf.Abs(nsa.Position - (lastActualPoint + snailDistance));

                nsa.MoveToAngle(MiddleOfTheCircle.transform.position, Radius);

                // Takes the snail before x1; if x1 is the first entry, the loop stops at once and
                // cs stays the last snail.
                int cs = mySnails[snailCount - 1].ID;

                foreach (SnailToShow snts in mySnails)
                {
                    if (x1 == snts.ID)
                    {
                        break;
                    }
                    else
                        cs = snts.ID;            
                }

                refreshVisibleSnail(nsa, cs);
            }
        }
    }


    //a megadott id-ju csigara irja at az adatokat, annak meg megjelennek majd meg ezek
    private void refreshVisibleSnail(SnailToShowAvatar sa, int id)
    {
        // Reassigns an avatar to another snail: its ID, its four part codes in PartCodes order
        // (head, body, shell, adornment) and its label. IDShow and position are kept.
        Snails s = getSnailByID(id);
        sa.ID = id;

        SetSnailPartsScript ssps = sa.ShowingSnail.GetComponent<SetSnailPartsScript>();
        TextBoxBehaviour tbt = sa.SnailTable.GetComponentInChildren<TextBoxBehaviour>();

        ssps.head = s.PartCodes[0];
        ssps.body = s.PartCodes[1];
        ssps.shell = s.PartCodes[2];
        ssps.adornment = s.PartCodes[3];

        tbt.Text = s.Name + "\nLevel: " + PlayerLevel.ConvertToLevel(s.ExperiencePoints);
    }

    /// <summary>
    /// Clones count avatars, pairing slot i with snails currentSnail, +1, -1, +2, -2 and so on,
    /// wrapped into range. This matches the slot angles, so higher angles hold later snails.
    /// </summary>
    private void createSnail(int count)
    {
        int stepper = 0;

        //addig fog lepakolni, amig a prototipusbol keszitunk egy ujat, es annak a meddigforgunk.
        bool evor = false;
        int offsetter = 0;  //csak erteke van, a referenciat hozza adjak
        int currentSnailCounter = currentSnail; //ez csak referencia


        for (int i = 0; i < count; ++i)
        {
            Snails snail;
            if (evor)
            {
                stepper = currentSnailCounter + offsetter;
                stepper = (int)whilemod(stepper, snailCount);

                snail = getSnailByID(stepper);
            }
            else
            {
                stepper = currentSnailCounter - offsetter;
                stepper = (int)whilemod(stepper, snailCount);

                snail = getSnailByID(stepper);

                offsetter += 1;
            }

            evor = !evor;

            // The clone and its table share the prototype's parent and copy its scale; the table
            // also copies the table prototype's rotation.
            GameObject instantiated = Instantiate(prototype) as GameObject;
            GameObject instantiatedTable = Instantiate(nameTablePrototype) as GameObject;

            SetSnailPartsScript proto = instantiated.GetComponent<SetSnailPartsScript>();
            TextBoxBehaviour tbt = instantiatedTable.GetComponentInChildren<TextBoxBehaviour>();

            instantiated.name = "Snail:" + i;
            instantiated.transform.parent = prototype.transform.parent;
            instantiated.transform.localScale = prototype.transform.localScale;



            proto.head = snail.PartCodes[0];
            proto.body = snail.PartCodes[1];
            proto.shell = snail.PartCodes[2];
            proto.adornment = snail.PartCodes[3];


            instantiatedTable.name = "Name:" + i;
            instantiatedTable.transform.parent = prototype.transform.parent;
            instantiatedTable.transform.localScale = nameTablePrototype.transform.localScale;
            instantiatedTable.transform.localRotation = nameTablePrototype.transform.localRotation;


            tbt.Text = snail.Name + "\nLevel: " + PlayerLevel.ConvertToLevel(snail.ExperiencePoints);

            // Each avatar gets its own random start delay between the min and max times, so the
            // idle animations do not start in step.
            SnailToShowAvatar sa = new SnailToShowAvatar(instantiated, instantiatedTable, stepper, i, actualPoints[i], UnityEngine.Random.Range(animationStartTimeMin, animationStartTimeMax));

            sa.MoveToAngle(MiddleOfTheCircle.transform.position, Radius);
            visibleSnails.Add(sa);
        }
    }

    //ostoba while(x>x.MAX) felhasznalassal
    private float whilemod(float x, float m)
    {
        // Wraps x into [0, m) by repeated adding or subtracting: -1 with m 5 gives 4, and 7 gives
        // 2. m must be positive.
        while (x < 0)
        {
            x += m;
        }

        while (x >= m)
        {
            x -= m;
        }

        return x;
    }

    /// <summary>
    /// Wraps the ID into range first, so -1 names the last snail; returns null if no entry has that
    /// ID.
    /// </summary>
    private Snails getSnailByID(int id)
    {
        id = (int)whilemod(id, snailCount);

        foreach (SnailToShow snts in mySnails)
        {
            if (snts.ID == id)
            {
                return snts.MySnail;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the ID of the avatar nearest lastActualPoint, or -1 when there are no avatars;
    /// getFirstVisibleSnail does the same for firstActualPoint.
    /// </summary>
    private int getLastVisibleSnail()
    {
        float s1 = 1e10f;
        int res = -1;

        foreach (SnailToShowAvatar nsa in visibleSnails)
        {
            if (Mathf.Abs(nsa.Position - lastActualPoint) < s1)
            {
                res = nsa.ID;
                s1 = Mathf.Abs(nsa.Position - lastActualPoint);
            }
        }

        return res;
    }

    private int getFirstVisibleSnail()
    {
        float s1 = 1e10f;
        int res = -1;

        foreach (SnailToShowAvatar nsa in visibleSnails)
        {
            if (Mathf.Abs(nsa.Position - firstActualPoint) < s1)
            {
                res = nsa.ID;
                s1 = Mathf.Abs(nsa.Position - firstActualPoint);
            }
        }

        return res;
    }
}
