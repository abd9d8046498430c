/*
 * Lists every saved snail as a card in a vertical column that can be dragged, flicked with
 * momentum or tapped to open that snail's character sheet. Initialize builds the cards from a
 * prefab and sorts them top to bottom, and the press and release methods tell a tap from a drag.
 * Update moves the column and lets momentum fade. It keeps the top card at or above 8 and the
 * bottom card at or below -12 in y. It acts only while the character select scene is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp.DBObj;
using AssemblyCSharp;
using AssemblyCSharp.Reference;

public class CaracterSheetSnail : MonoBehaviour, GeneralInputInterface{

    /// <summary>
    /// Card objects, sorted by y from the top card (first) to the bottom card (last).
    /// </summary>
    List<GameObject> mySnailsList;


    //Animation
    private bool isMove, isScroll;

    /// <summary>
    /// snailMove holds the previous drag y, mouseClickDistance the press y, lastMousePoint a y
    /// sampled every 10 drag frames, and deltaTime the time since that sample.
    /// </summary>
    private float snailMove, mouseClickDistance, lastMousePoint, currentMousePoint, speed, drag, deltaTime;

    private int first, last, count;

    Ray myray;

    RaycastHit[] myhits;

    // Use this for initialization
    void Start()
    {

    }

    public void mousedown()
    {
        isMove = true;
        snailMove = Input.mousePosition.y;
        mouseClickDistance = Input.mousePosition.y;
        count = 0;
    }

    public void mouseup()
    {
        mouseClickDistance -= Input.mousePosition.y;
        mouseClickDistance = Mathf.Abs(mouseClickDistance);

        // Less than 10 pixels of vertical travel counts as a tap rather than a drag.
        if (mouseClickDistance < 10)
        {
         
            GameObject er = GameObject.Find("MenuPlayer");
            MenuPlayer mp = er.GetComponent<MenuPlayer>();


            //ha csak egyszer kattintott
            myray = Camera.main.ScreenPointToRay(Input.mousePosition);
            myhits = Physics.RaycastAll(myray);

            foreach (RaycastHit h in myhits)
            {

                // A hit collider named like a snail selects that snail, since Initialize names
                // each card after its snail.
                foreach (Snails s in Snails.loadAllSnails())
                {
                    if (h.collider.name == s.Name)
                    {
                        mp.CurrentSnail = s;
                        mp.CurrentSnail.LoadMeFull(s.Name);
                        // Records this scene before loading the character sheet scene.
                        mp.PreviousScreen = Application.loadedLevel;
                        isMove = false;
                        MenuHandler.GetInstance().LoadScene(MenuHandler.GetInstance().characterSheetSceneId);
                    }
                }
            }
        }
        else
        {
            isMove = false;
            isScroll = true;
            currentMousePoint = Input.mousePosition.y;
            if (currentMousePoint - lastMousePoint != 0)
            {
                // Release speed over the last sampling window, in world units per second: 100
                // pixels on an 800-pixel screen over 0.1 seconds gives 100/800*40/0.1 = 50.
                speed = (currentMousePoint - lastMousePoint) / Screen.height * 40 / deltaTime;
            }
            else
            {
                speed = 0;
                isScroll = false;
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

//====================================================================================================
    public void Initialize()
    {
        isMove = false;
        isScroll = false;
        if (mySnailsList != null)
        {
            
            // Previous cards are destroyed before rebuilding, so repeated calls do not stack
            // cards.
            foreach (GameObject g in mySnailsList)
            {
                Destroy(g);
            }
        }
        else
            mySnailsList = new List<GameObject>();
        mySnailsList.Clear();
        float offset = 0;
        foreach (Snails snail in Snails.loadAllSnails())
        {
            GameObject instantiated = (GameObject)Instantiate(Resources.Load("Prefabs/CaracterSheetMenuSnail"));

            if (instantiated != null && snail !=null)
            {
                instantiated.name = snail.Name;

                //load textmesh
                PlayerPrefabContainer loadedTextMeshes = instantiated.GetComponent<PlayerPrefabContainer>();
                loadedTextMeshes.caracterNameValue.GetComponent<TextMesh>().text = snail.Name;
                loadedTextMeshes.caracterLevelValue.GetComponent<TextMesh>().text = PlayerLevel.ConvertToLevel(snail.ExperiencePoints).ToString();
                loadedTextMeshes.caracterXPValue.GetComponent<TextMesh>().text = snail.ExperiencePoints.ToString();

                instantiated.transform.parent = transform.parent;
                instantiated.layer = gameObject.layer;

                // Each card sits 50 units left of the prefab position and higher than the previous
                // card by ten times its y scale.
                instantiated.transform.position = instantiated.transform.position + new Vector3( -50,offset,0);
                mySnailsList.Add(instantiated);

                offset += instantiated.transform.localScale.y * 10f;
            }
        }
        // Sorts by descending y, so index 0 is the top card.
        mySnailsList.Sort(delegate(GameObject i1, GameObject i2)
        {
            Vector3 pos = i2.transform.position;
            int a = pos.y.CompareTo((i1.transform.position.y));
            return a;
        }
        );
        
        //Animation init
        snailMove = 0;
        mouseClickDistance = 0;
        lastMousePoint = 0;
        currentMousePoint = 0;
        speed = 0;
        drag = 0.9f;
        deltaTime = 0.0f;

        first = 0;
        last = mySnailsList.Count - 1;
        count = 0;
    }

// Update is called once per frame
    void Update()
    {
        if (MenuHandler.GetInstance().LoadedScene != MenuHandler.GetInstance().characterSelectSceneId)
        {
            return;
        }
        if (mySnailsList.Count > 1)
        {
            if (isMove)
            {
                // Dragging works only when the column is taller than the window, with the top card
                // at 7.8 or higher and the bottom card at -12 or lower.
                if (mySnailsList[first].transform.position.y >= 7.8)
                {
                    if (mySnailsList[last].transform.position.y <= -12)
                    {
                        snailMove -= Input.mousePosition.y;
                        // Pixel movement becomes world units at 40 per screen height, and the
                        // cards follow the mouse.
                        snailMove = snailMove / Screen.height * 40;
                        foreach (GameObject g in mySnailsList)
                        {
                            g.transform.position -= new Vector3(0, snailMove, 0);
                        }
                        snailMove = Input.mousePosition.y;
                    }
                }
            }
            if (isMove)
            {
                count++;
                deltaTime += Time.deltaTime;
            }
            // Every 10 drag frames the sample point and timer reset, so the release speed reflects
            // only the latest stretch of movement.
            if (count == 10)
            {
                lastMousePoint = Input.mousePosition.y;
                count = 0;
                deltaTime = 0;
            }


            if (isScroll)
            {
                // Speed loses 10 percent per frame, and scrolling stops once it is within 1 of
                // zero.
                speed *= drag;
                foreach (GameObject g in mySnailsList)
                {
                    // If deltaTime was zero at release, the speed division yields infinity, and
                    // such a speed moves nothing.
                    if (speed != System.Single.PositiveInfinity && speed != System.Single.NegativeInfinity)
                        g.transform.position += new Vector3(0, speed * Time.deltaTime, 0);
                }
                if (speed <= 0 && speed >= -1 || speed >= 0 && speed <= 1)
                {
                    isScroll = false;
                }
            }

            // Pushes the column up if the top card fell below 8 and down if the bottom card rose
            // above -12; either push ends the momentum.
            if (mySnailsList[first].transform.position.y < 8)
            {
                float delta = 8 - mySnailsList[first].transform.position.y;
                foreach (GameObject g in mySnailsList)
                {
                    g.transform.position += new Vector3(0, delta, 0);
                    isScroll = false;
                }
            }

            if (mySnailsList[last].transform.position.y > -12)
            {
                float delta = -12 - mySnailsList[last].transform.position.y;
                foreach (GameObject g in mySnailsList)
                {
                    g.transform.position += new Vector3(0, delta, 0);
                    isScroll = false;
                }
            }
        } 
    }
}
