/*
 * Lays out the current snail's skills three to a shelf and sizes the scroll slider to fit.
 * showSkills destroys the old shelves and creates one prefab shelf per row under the "shelves"
 * object. It fills the full rows in order and puts any leftover skills on the last shelf. Moved
 * clears mouseDownOccured on every skillSetup child once the slider first moves vertically.
 * HideShelfs and ShowShelfs tear down and rebuild the same layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Reference;

using UnityEngine;

public class SkillShelves : MonoBehaviour
{

    public slider attachedslider;
    public SelectedSkills selectedSkills;
    /// <summary>
    /// Holds the SkillShelf components made by the last showSkills call.
    /// </summary>
    private ArrayList shelves = new ArrayList();

    public float xcoord = -1.226376f;
    public float ycoord = 0.9578989f;
    public float dy = -3.2510028f;
    /// <summary>
    /// Extra slider travel added per row beyond the third.
    /// </summary>
    public float moveFactor = 4.5f;
    public Vector3 scale = new Vector3(1.25f, 0.7299269F, 0.2f);


    private List<GameObject> myObjects = new List<GameObject>();

    void Start()
    {
        attachedslider.OnFirstMoveVertical += new slider.FirstMoveVertical(Moved);
    }

    private void Moved()
    {
        foreach (skillSetup s in gameObject.GetComponentsInChildren<skillSetup>())
        {
            s.mouseDownOccured = false;
        }
    }

    public void showSkills(Snails s)
    {
        // Example: 7 skills give rows 3 (ceiling of 2.33), fullRows 2 (integer division) and
        // remainder 1.
        int rows = Mathf.CeilToInt(s.SnailSkills.Count / 3.0f);
        int fullRows = Mathf.FloorToInt(s.SnailSkills.Count / 3);
        int remainder = s.SnailSkills.Count - fullRows * 3;

        // More than 9 skills means more than three rows, and only then can the list scroll.
        attachedslider.verticalMovementEnabled = s.SnailSkills.Count > 9;
        attachedslider.minimumPosition = new Vector2(attachedslider.minimumPosition.x, attachedslider.minimumPosition.y);
        // Extends the maximum Y by moveFactor for each row beyond three. For example, 4 rows add
        // 4.5 and 3 or fewer add 0.
        attachedslider.maximumPosition = new Vector2(attachedslider.maximumPosition.x, attachedslider.maximumPosition.y + moveFactor * (rows > 2 ? (rows - 3) : 0));

        foreach (SkillShelf i in shelves)
        {
            try
            {
                // Unity raises MissingReferenceException when a destroyed object is accessed.
                // Catching it lets the loop carry on past shelves already gone. Destroy itself
                // takes effect at the end of the frame.
                Destroy(i.gameObject);
            }
            catch (MissingReferenceException)
            {
            }
        }

        shelves.Clear();
        for (int i = 0; i < rows; i++)
        {
            GameObject g = (GameObject)Instantiate(Resources.Load("Prefabs/SkillShelf"));
            g.transform.parent = GameObject.Find("shelves").transform;
            // Rows stack downward by dy. For example, row 2 sits at y = 0.9578989 + 2 × -3.2510028
            // = -5.5441067.
            g.transform.localPosition = new Vector3(xcoord, ycoord + dy * i, -0.05f);
            g.transform.localScale = scale;
            g.name = "Shelf" + i;
            shelves.Add(g.GetComponent<SkillShelf>());
        }
        Skills[] snailskills = new Skills[s.SnailSkills.Count];
        s.SnailSkills.CopyTo(snailskills, 0);
        for (int i = 0; i < fullRows; i++)
        {
            SkillShelf shelf = (SkillShelf)shelves[i];
            shelf.resize(3);
            shelf.selectedSkills = selectedSkills;
            // Row i takes skills 3i, 3i+1 and 3i+2.
            shelf.setSkills(new Skills[] { snailskills[i * 3], snailskills[i * 3 + 1], snailskills[i * 3 + 2] });
        }
        if (rows != fullRows)
        {
            Skills[] rSkills = new Skills[remainder];
            for (int i = 0; i < remainder; i++)
            {
                // Takes the last remainder skills. For example, with 7 skills the last shelf gets
                // index 6.
                rSkills[i] = snailskills[snailskills.Length - remainder + i];
            }
            SkillShelf shelf = (SkillShelf)shelves[shelves.Count - 1];
            shelf.resize(remainder);
            shelf.selectedSkills = selectedSkills;
            shelf.setSkills(rSkills);
        }
    }

    public void HideShelfs()
    {
        foreach (SkillShelf i in shelves)
        {
            try
            {
                Destroy(i.gameObject);
            }
            catch (MissingReferenceException)
            {
            }
        }
        shelves.Clear();
    }

    public void ShowShelfs()
    {
        // Finds the menu player by object name and rebuilds the shelves for its current snail.
        showSkills(GameObject.Find("MenuPlayer").GetComponent<MenuPlayer>().CurrentSnail);
    }

    public void fillMyObjects()
    {
        myObjects.Clear();
        // GetComponentsInChildren includes this object's own Transform. The name test leaves it
        // out, along with any descendant that has the same name.
        foreach (Transform t in gameObject.GetComponentsInChildren(typeof(Transform)))
        {
            if (t.name != gameObject.name)
            {
                myObjects.Add(t.gameObject);
            }
        }
    }
}
