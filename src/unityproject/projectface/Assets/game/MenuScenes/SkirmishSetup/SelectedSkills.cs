/*
 * Manages a fixed row of slots ("holes") that receive skills picked from the shelves. The skills
 * list keeps one descriptor per slot, with null for an empty one. skillButtons maps each slot to
 * the shelf button now in it, and selectedSkillTextboxes keeps each hidden shelf text box by skill
 * code so it can be shown again. Clicking a shelf button fills the first empty slot and hides that
 * button. Clicking a filled hole empties it and brings the shelf button back. Play is enabled only
 * once the count reaches menu.numberOfSkillsRequiredToProceed. Initialize must run before any
 * click because it sizes the slot list.
 */
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Reference;

using UnityEngine;

public class SelectedSkills : MonoBehaviour
{

    public ButtonBehaviour[] holes;
    public GameObject[] glows;
    public Material freeMaterial;

    public GameObject inactivePlayButton;
    public ButtonBehaviour playButton;

    /// <summary>
    /// Rebuilt in slot order on every successful pick; it is what gets handed to race setup.
    /// </summary>
    private List<Skills> selectedSkillsList = new List<Skills>(); 
    private List<SkillDescriptor> skills = new List<SkillDescriptor>();
    private ArrayList skillButtons = new ArrayList();
    private Dictionary<int, TextBoxBehaviour> selectedSkillTextboxes = new Dictionary<int, TextBoxBehaviour>();

    public SkirmishSetupMenu menu;

    public int NumberOfSkillsSelected
    {
        get { return countSelectedSkills(); }
    }

    public List<Skills> SelectedSkillsList
    {
        get { return selectedSkillsList; }
    }

    void Start()
    {
        // Replaces any inspector-assigned material with a grey, fully transparent one.
        freeMaterial = new Material(Shader.Find("Mobile/Transparent/Vertex Color"));
        freeMaterial.color = new Color(0.42f, 0.42f, 0.42f, 0f);
        foreach (ButtonBehaviour ball in holes)
        {
            // Every hole removes its own skill when clicked. The hole's id is used as the slot
            // index.
            ball.clicked += new ButtonBehaviour.Clicked(selectedSkillButtonClicked);
        }
    }

    public void Initialize()
    {
        skills.Clear();
        skillButtons.Clear();
        foreach (ButtonBehaviour ball in holes)
        {
            ball.gameObject.renderer.enabled = false;
            ball.button_enabled = false;
        }
        foreach (GameObject glow in glows)
        {
            glow.active = true;
            glow.renderer.enabled = true;
        }
        // Creates one empty slot per required skill, with the hole itself as a placeholder button.
        // holes and glows need at least that many entries.
        for (int i = 0; i < menu.numberOfSkillsRequiredToProceed; i++)
        {
            skills.Add(null);
            skillButtons.Add(holes[i]);
        }
        inactivePlayButton.renderer.enabled = true;
        playButton.button_enabled = false;
    }

    public void newSkillButton(ButtonBehaviour b)
    {
        b.clicked += new ButtonBehaviour.Clicked(skillButtonClicked);
    }

    /// <summary>
    /// Returns the first empty slot index, or -1 when all are full. For example, slots [A, null, B,
    /// null] give 1.
    /// </summary>
    private int findHole()
    {
        for (int i = 0; i < skills.Count; i++)
        {
            if (skills[i] == null)
            {
                return i;
            }
        }
        return -1;
    }

    private void skillButtonClicked(ButtonBehaviour sender)
    {
        SkillDescriptor skillDescriptor = sender.gameObject.GetComponent<SkillDescriptor>();
        int i = findHole();
        // When every slot is full, the click is ignored and the shelf button stays as it is.
        if (i != -1)
        {
            skills[i] = skillDescriptor;
            // Disabling the shelf button keeps the same button from being placed twice.
            sender.button_enabled = false;
            Renderer[] renderers = sender.gameObject.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                r.enabled = false;
            }
            TextBoxBehaviour[] boxes = sender.gameObject.GetComponentsInChildren<TextBoxBehaviour>();
            // Stores the first text box under the skill's code so that removal can re-show it.
            // Picking the same code again overwrites the entry.
            selectedSkillTextboxes[skillDescriptor.getSkill().SkillCode] = boxes[0];
            boxes[0].gameObject.active = false;
            skillButtons[i] = sender;
            holes[i].GetComponent<MeshFilter>().mesh.uv = SkillIconLoader.getSkillMaterial(skillDescriptor.getSkill().SkillCode);
            holes[i].gameObject.renderer.enabled = true;
            glows[i].gameObject.renderer.enabled = false;
            holes[i].button_enabled = true;

            selectedSkillsList.Clear();
            foreach (SkillDescriptor sd in skills)
            {
                if (sd != null)
                {
                    selectedSkillsList.Add(sd.getSkill());
                }
            }

            // Despite its name, this is true while fewer than the required number are placed. For
            // example, with 4 required and 3 placed, it is true: the inactive image shows and play
            // stays disabled.
            bool allSelected = countSelectedSkills() < menu.numberOfSkillsRequiredToProceed;
            inactivePlayButton.renderer.enabled = allSelected;
            playButton.button_enabled = !allSelected;
        }
    }

    private void selectedSkillButtonClicked(ButtonBehaviour b)
    {
        b.gameObject.renderer.enabled = false;
        b.button_enabled = false;
        // b.id must equal the hole's index in holes, skills and glows for the right slot to be
        // cleared.
        ButtonBehaviour skillButton = (ButtonBehaviour)skillButtons[b.id];
        SkillDescriptor skillDescriptor = skillButton.gameObject.GetComponent<SkillDescriptor>();
        selectedSkillTextboxes[skillDescriptor.getSkill().SkillCode].gameObject.active = true;
        Renderer[] renderers = skillButton.gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            r.enabled = true;
        }
        glows[b.id].gameObject.renderer.enabled = true;
        skillButton.button_enabled = true;
        skills[b.id] = null;
        // One slot is now empty, so play is always disabled after a removal.
        inactivePlayButton.renderer.enabled = true;
        playButton.button_enabled = false;
    }

    private int countSelectedSkills()
    {
        int j = 0;
        foreach (SkillDescriptor sd in skills)
        {
            if (sd != null)
            {
                j++;
            }
        }
        return j;
    }

    /// <summary>
    /// Tutorial layout: shows the three fixed skill icons in the first holes as unclickable and
    /// enables play. Clearing skills leaves no slots, so findHole returns -1 and shelf clicks place
    /// nothing.
    /// </summary>
    public void tutorialMode()
    {
        skills.Clear();
        int[] codes = new int[] { 11, 10, 24 };
        for (int i = 0; i < 3; i++)
        {
            holes[i].GetComponent<MeshFilter>().mesh.uv = SkillIconLoader.getSkillMaterial(codes[i]);
            holes[i].gameObject.renderer.enabled = true;
            holes[i].button_enabled = false;
            glows[i].gameObject.renderer.enabled = false;
        }
        inactivePlayButton.renderer.enabled = false;
        playButton.button_enabled = true;
        selectedSkillsList.Clear();
    }
}
