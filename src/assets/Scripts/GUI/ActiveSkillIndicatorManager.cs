/*
 * Shows an icon above the player for each active skill, with buffs in one row and debuffs in
 * another. Update finds the owner player and subscribes to its skill-added and defense events.
 * Each later frame it lays the icons out. onNewSkillAdded builds an icon from a prefab and files
 * it by skill type. Expiry, noticed either by the layout pass or by the skill's expired event,
 * destroys the icon. Both adding and removing set forceTextRefresh, and the next layout pass uses
 * it to redraw every icon's countdown text once.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp.Game;
using System.Linq;

/// <summary>
/// Creates and manages the skillindicator icons on top of player
/// </summary>
public class ActiveSkillIndicatorManager : MonoBehaviour
{

    /// <summary>
    /// Skill codes that never get an icon and are ignored by the defense shake. The list is filled
    /// in Start.
    /// </summary>
    private List<int> dontHandleTheeseSkills = new List<int>();

    public GameObject container;

    /// <summary>
    /// The step between neighbouring icons in local X is iconWidth plus this gap.
    /// </summary>
    public float gapBetweenIcons = 0.3f;
    public float debuffMiddlePosition = -6.464017f;
    public float buffMiddlePosition = 12.0f;

    public bool isTutorialMode = false;

    /// <summary>
    /// Stays null until Update finds it. While it is null, Update keeps retrying the lookup.
    /// </summary>
    private Player owner;

    /// <summary>
    /// Skills of type DEFENSE go here. Every other type, not only DEBUFF, goes to
    /// skillIndicatorDebuffIcons.
    /// </summary>
    Dictionary<SkillBase, GameObject> skillIndicatorBuffIcons = new Dictionary<SkillBase, GameObject>();
    Dictionary<SkillBase, GameObject> skillIndicatorDebuffIcons = new Dictionary<SkillBase, GameObject>();

    /// <summary>
    /// Overwritten from the prefab's X scale on each added icon: 0.7142857 * 10 ≈ 7.142857.
    /// </summary>
    private float iconWidth = 1.2f;

    /// <summary>
    /// UV quads that pick the coloured background region of the atlas: red for DEBUFF, green for
    /// DEFENSE. Other types keep the prefab's UVs.
    /// </summary>
    Vector2[] red = new Vector2[]{
		new Vector2(0.7705078f,0.5317383f),
		new Vector2(0.8227539f,0.5317383f),
		new Vector2(0.7705078f,0.5834961f),
		new Vector2(0.8227539f,0.5834961f)
	};
    Vector2[] green = new Vector2[]{
		new Vector2(0.8227539f,0.5317383f),
		new Vector2(0.875f,0.5317383f),
		new Vector2(0.8227539f,0.5834961f),
		new Vector2(0.875f,0.5834961f)
	};

    void Start()
    {
        dontHandleTheeseSkills.Add(11); //banana
        dontHandleTheeseSkills.Add(32); //invisicuprult
        dontHandleTheeseSkills.Add(38); //nittoneba kidou
        dontHandleTheeseSkills.Add(90); //armorup
    }

    /// <summary>
    /// On the frame the owner is found, the code only subscribes. The layout runs only on later
    /// frames, through the else branch.
    /// </summary>
    void Update()
    {
        if (isTutorialMode == false)
        {
            if (owner == null && RaceSettings.getRaceSettingsInstance() != null)
            {
                owner = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
                owner.OnSkillAdded += onNewSkillAdded;
                // Removing before adding keeps HandleOnDefense subscribed just once to this
                // player's event.
                owner.OnDefense -= HandleOnDefense;
                owner.OnDefense += HandleOnDefense;
            }
            else
            {
                manageSkillIndicators();
            }
        }
        else
        {
            // In tutorial mode, the player comes from map field 3 instead of the race settings
            // owner, and both the map and the race settings must exist.
            if (owner == null && Map.getGlobalReference() != null && RaceSettings.getRaceSettingsInstance() != null)
            {
                owner = Map.getGlobalReference().GetField(3).MyPlayer;
                owner.OnSkillAdded += onNewSkillAdded;
                owner.OnDefense -= HandleOnDefense;
                owner.OnDefense += HandleOnDefense;
            }
            else
            {
                manageSkillIndicators();
            }
        }


    }

    /// <summary>
    /// Expired skills and excluded codes return before anything is created, so they never get an
    /// icon or an expiry subscription.
    /// </summary>
    private void onNewSkillAdded(Player sender, SkillBase skill)
    {
        if (skill.IsExpired() || dontHandleTheeseSkills.Contains(skill.SkillCode))
        {
            return;
        }

        //Instantiate the prefab
        GameObject skillIndicator = GameObject.Instantiate(Resources.Load("Prefabs/ActiveSkillIndicatorIcon")) as GameObject;


        //Find the background component and change it's texture depending on skill type
        MeshFilter backGroundMesh = skillIndicator.transform.FindRecursively("BackGround").gameObject.GetComponent<MeshFilter>();
        // The background and the icon both get a pulse component, with delay 0.5 and size 0.1. The
        // start and stop pulsing methods below depend on it being present.
        backGroundMesh.gameObject.AddComponent<SkillButtonPulze>();
        backGroundMesh.gameObject.GetComponent<SkillButtonPulze>().pulzingDelayDefault = 0.5f;
        backGroundMesh.gameObject.GetComponent<SkillButtonPulze>().pulzeSize = 0.1f;
        if (skill.Type == SkillType.DEBUFF)
        {
            backGroundMesh.mesh.uv = red;
        }
        if (skill.Type == SkillType.DEFENSE)
        {
            backGroundMesh.mesh.uv = green;
        }
        skillIndicator.transform.FindRecursively("BackGround").gameObject.layer = 8;

        //Change position, rotation and scale of the prefab and set parent
        skillIndicator.transform.parent = container.transform;
        skillIndicator.layer = 8;
        skillIndicator.transform.localScale = new Vector3(0.7142857f, 1, 2.5f);
        // X starts at 0. manageSkillIndicators sets the real X on the next layout frame.
        skillIndicator.transform.localPosition = new Vector3(0, 0.1f, -26f);
        skillIndicator.transform.localRotation = new Quaternion(0, 0, 0, 0);

        //Find the icon and change the texture
        GameObject activeSkillIcon = skillIndicator.transform.FindChild("icon").gameObject;
        activeSkillIcon.GetComponent<MeshFilter>().mesh.uv = AssemblyCSharp.Reference.SkillIconLoader.getSkillMaterial(skill.SkillCode);
        activeSkillIcon.gameObject.layer = 8;
        activeSkillIcon.AddComponent<SkillButtonPulze>();
        activeSkillIcon.GetComponent<SkillButtonPulze>().pulzingDelayDefault = 0.5f;
        activeSkillIcon.GetComponent<SkillButtonPulze>().pulzeSize = 0.1f;

        // The icon child carries the skill, so the layout pass and the text refresh can read it
        // back from the GameObject alone.
        ActiveSkillIndicatorScript acptScript = activeSkillIcon.AddComponent<ActiveSkillIndicatorScript>() as ActiveSkillIndicatorScript;
        acptScript.Skill = skill;

        iconWidth = skillIndicator.transform.localScale.x * 10;

        //Add the skill indicator to the correct collection and register skill expired event
        if (skill.Type == SkillType.DEFENSE)
        {
            skillIndicatorBuffIcons.Add(skill, skillIndicator);
        }
        else
        {
            skillIndicatorDebuffIcons.Add(skill, skillIndicator);
        }
        skill.OnSkillExpired += onSkillExpired;


        //HACK: Since there is a text over current playertag as well, we need to force a refresh of all indicator texts. The problem is that 
        //this method is called immediatly after same thing in current playertag menu and atm I have no idea how to fix that easily
        forceTextRefresh = true;

    }

    /// <summary>
    /// Example with two buffs: step = 7.142857 + 0.3 = 7.442857 and offset = -7.442857 / 2 * 2 =
    /// -7.442857. The first icon lands at 12 - 7.442857 = 4.557143 and the second at 12.0.
    /// </summary>
    private void manageSkillIndicators()
    {
        if (skillIndicatorBuffIcons.Count == 0 && skillIndicatorDebuffIcons.Count == 0)
        {
            return;
        }

        float offsetBuffs = -(iconWidth + gapBetweenIcons) / 2 * skillIndicatorBuffIcons.Count;
        float offsetDebuffs = -(iconWidth + gapBetweenIcons) / 2 * skillIndicatorDebuffIcons.Count;

        float positionBuffs = buffMiddlePosition + offsetBuffs;
        float positionDebuffs = debuffMiddlePosition + offsetDebuffs;

        // Expired keys are collected and removed after each loop, because removing from a
        // dictionary while enumerating its Values would throw.
        List<SkillBase> toBeRemoved = new List<SkillBase>();
        List<SkillBase> toBeRemoved2 = new List<SkillBase>();

        //Manage buff indicators
        foreach (GameObject skillIndicator in skillIndicatorBuffIcons.Values)
        {
            SkillBase skill = skillIndicator.transform.FindChild("icon").GetComponent<ActiveSkillIndicatorScript>().Skill;
            if (skill.IsExpired())
            {
                toBeRemoved.Add(skill);
                // Unity defers Destroy until the end of the frame, so the position is still set
                // and the expired icon still takes a slot in this frame's spacing.
                GameObject.Destroy(skillIndicator);
            }
            skillIndicator.transform.localPosition = new Vector3(positionBuffs, skillIndicator.transform.localPosition.y, skillIndicator.transform.localPosition.z);
            positionBuffs += iconWidth + gapBetweenIcons;
        }

        foreach (SkillBase skill in toBeRemoved)
        {
            skillIndicatorBuffIcons.Remove(skill);
        }

        //Manage debuff indicators
        foreach (GameObject skillIndicator in skillIndicatorDebuffIcons.Values)
        {
            SkillBase skill = skillIndicator.transform.FindChild("icon").GetComponent<ActiveSkillIndicatorScript>().Skill;
            if (skill.IsExpired())
            {
                toBeRemoved2.Add(skill);
                GameObject.Destroy(skillIndicator);
            }
            skillIndicator.transform.localPosition = new Vector3(positionDebuffs, skillIndicator.transform.localPosition.y, skillIndicator.transform.localPosition.z);
            positionDebuffs += iconWidth + gapBetweenIcons;
        }

        foreach (SkillBase skill in toBeRemoved2)
        {
            skillIndicatorDebuffIcons.Remove(skill);
        }

        //Do we need to refresh texts? 
        if (forceTextRefresh)
        {
            refreshIndicatorText();
            forceTextRefresh = false;
        }

    }

    private bool forceTextRefresh = false;

    /// <summary>
    /// Removes the skill icon and text mesh
    /// </summary>
    /// <param name="sender"></param>
    private void onSkillExpired(SkillBase sender)
    {
        if (sender.Type == SkillType.DEFENSE)
        {
            try
            {
                // Destroys the countdown text's mesh object along with the icon.
                GameObject textMesh = skillIndicatorBuffIcons[sender].transform.FindChild("icon").GetComponent<ActiveSkillIndicatorScript>().PushCountdownText.getMeshBuilderObject() as GameObject;
                GameObject.Destroy(textMesh);
                GameObject.Destroy(skillIndicatorBuffIcons[sender]);
                skillIndicatorBuffIcons.Remove(sender);
            }
            catch (System.Exception e) { }
        }
        else
        {
            try
            {
                GameObject textMesh = skillIndicatorDebuffIcons[sender].transform.FindChild("icon").GetComponent<ActiveSkillIndicatorScript>().PushCountdownText.getMeshBuilderObject() as GameObject;
                GameObject.Destroy(textMesh);
                GameObject.Destroy(skillIndicatorDebuffIcons[sender]);
                skillIndicatorDebuffIcons.Remove(sender);
            }
            catch (System.Exception e) { }
        }

        // Set even when no icon was found, which costs only one extra redraw.
        forceTextRefresh = true;
    }

    /// <summary>
    /// Forces text refresh. This method is yet another fucking hack.
    /// </summary>
    private void refreshIndicatorText()
    {
        foreach (GameObject skillIndicator in skillIndicatorBuffIcons.Values)
        {
            skillIndicator.transform.FindChild("icon").GetComponent<ActiveSkillIndicatorScript>().forceTextRedraw();
        }
        foreach (GameObject skillIndicator in skillIndicatorDebuffIcons.Values)
        {
            skillIndicator.transform.FindChild("icon").GetComponent<ActiveSkillIndicatorScript>().forceTextRedraw();
        }
    }

    //METHODS TO HELP USER TO FIND OUT WHERE THINGS CHANGE

    public void startPulzingBuffs()
    {
        // Sets the flag on both the background and the icon pulse components of each buff icon.
        foreach (KeyValuePair<SkillBase, GameObject> skillIndicator in skillIndicatorBuffIcons)
        {
            skillIndicator.Value.transform.FindRecursively("BackGround").GetComponent<SkillButtonPulze>().isPulzing = true;
            skillIndicator.Value.transform.FindChild("icon").GetComponent<SkillButtonPulze>().isPulzing = true;
        }
    }
    public void stopPulzingBuffs()
    {
        foreach (KeyValuePair<SkillBase, GameObject> skillIndicator in skillIndicatorBuffIcons)
        {
            skillIndicator.Value.transform.FindRecursively("BackGround").GetComponent<SkillButtonPulze>().isPulzing = false;
            skillIndicator.Value.transform.FindChild("icon").GetComponent<SkillButtonPulze>().isPulzing = false;
        }
    }

    public void startPulzingDeBuffs()
    {
        // Works like the buff version, but on the debuff dictionary, which holds every non-DEFENSE
        // type.
        foreach (KeyValuePair<SkillBase, GameObject> skillIndicator in skillIndicatorDebuffIcons)
        {
            skillIndicator.Value.transform.FindRecursively("BackGround").GetComponent<SkillButtonPulze>().isPulzing = true;
            skillIndicator.Value.transform.FindChild("icon").GetComponent<SkillButtonPulze>().isPulzing = true;
        }
    }
    public void stopPulzingDeBuffs()
    {
        foreach (KeyValuePair<SkillBase, GameObject> skillIndicator in skillIndicatorDebuffIcons)
        {
            skillIndicator.Value.transform.FindRecursively("BackGround").GetComponent<SkillButtonPulze>().isPulzing = false;
            skillIndicator.Value.transform.FindChild("icon").GetComponent<SkillButtonPulze>().isPulzing = false;
        }
    }

    /// <summary>
    /// Only the first DEBUFF skill in the player's list order, not excluded and with an icon,
    /// shakes: 30 degrees around y over 0.3 seconds, once. Other non-DEFENSE types are never picked
    /// here.
    /// </summary>
    private void HandleOnDefense(Player p)
    {
        var d = p.SkillList
            .Where(s => s.Type == SkillType.DEBUFF && !dontHandleTheeseSkills.Contains(s.SkillCode))
            .Select(s => s)
            .FirstOrDefault();

        if (d != null && skillIndicatorDebuffIcons.ContainsKey(d))
        {
            GameObject skillIcon = skillIndicatorDebuffIcons[d].transform.FindChild("icon").gameObject;
            iTween.ShakeRotation(skillIcon, iTween.Hash("y", 30f, "time", 0.3f, "looptype", iTween.LoopType.none));
        }
    }

}
