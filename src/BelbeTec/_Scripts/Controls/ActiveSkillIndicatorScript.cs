/*
 * Shows a skill's state on the indicator every frame, picking what to render from the current
 * duration type: nothing for instant skills, a lazily created countdown label for push-based ones,
 * a lazily created shrinking cooldown plane for time-based ones, and only the base renderer for
 * passive ones. The type comes from the assigned skill or from the DurationType setter, whichever
 * was set last. Push-based and time-based modes read the skill every frame, so a skill must be
 * assigned before either mode is selected, or the update helper throws.
 */
using System;
using UnityEngine;
using AssemblyCSharp.Game;

public class ActiveSkillIndicatorScript : MonoBehaviour {
    /// <summary>
    /// Overrides the type taken from the skill; a later Skill assignment replaces it again.
    /// </summary>
    public SkillDurationType DurationType {
        set {
            this.durationType = value;
        }
    }

    public SkillBase Skill {
        get { return skill; }
        set { 
            this.skill = value;
            // Reading the skill's DurationType here means the assigned value must not be null.
            this.durationType = skill.DurationType;
        }
    }

    /// <summary>
    /// Null until the first push-based frame creates the label.
    /// </summary>
    public TLabel PushCountdownText {
        get {
            return pushCountdownText;
        }
    }

    private GameObject cd_plane;

    private GameObject textContainerObject;

    private TLabel pushCountdownText;

    private SkillBase skill;

    /// <summary>
    /// Starts as PASSIVE, so before any skill is set the base renderer shows while the plane and
    /// label stay hidden.
    /// </summary>
    private SkillDurationType durationType = SkillDurationType.PASSIVE;

    /// <summary>
    /// Cleared once the label's layout and font settings are applied, so they are set only on the
    /// first push-based update.
    /// </summary>
    private bool doItOnce = true;

    // Update is called once per frame
    void Update()
    {

        switch (durationType)
        {
            case SkillDurationType.INSTANT:
                gameObject.renderer.enabled = false;
                if (textContainerObject != null)
                {
                    textContainerObject.renderer.enabled = false;
                }

                if (cd_plane != null)
                {
                    cd_plane.renderer.enabled = false;
                }
            
                break;
            case SkillDurationType.PUSH_BASED:
                gameObject.renderer.enabled = true;
                if (cd_plane != null)
                {
                    cd_plane.renderer.enabled = false;
                }
                
                updatePushBasedIndicator();
                
                break;
            case SkillDurationType.TIME_BASED:
                gameObject.renderer.enabled = true;
                if (textContainerObject != null)
                {
                    textContainerObject.renderer.enabled = false;
                }

                if (cd_plane != null)
                {
                    cd_plane.renderer.enabled = true;
                }
                else
                {
                    // Created on the first time-based frame and reused afterwards; its collider is
                    // removed so the plane takes no part in physics, and it sits 0.3 units up in
                    // local space on layer 8.
                    cd_plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
                    Destroy(cd_plane.GetComponent<Collider>());

                    cd_plane.transform.parent = this.transform;
                    cd_plane.transform.localScale = new Vector3(0.95F, 1.0F, 1.0F);
                    cd_plane.transform.localRotation = new Quaternion(0, 0, 0, 1);
                    cd_plane.transform.localPosition = new Vector3(0, 0.3f, 0);
                    cd_plane.layer = 8;
                    cd_plane.renderer.material = Resources.Load("Materials/cooldownMaterial") as Material;
                }

                updateTimeBasedIndicator();

                break;

            case SkillDurationType.PASSIVE:
                gameObject.renderer.enabled = true;
                if (textContainerObject != null)
                {
                    textContainerObject.renderer.enabled = false;
                }

                if (cd_plane != null)
                {
                    cd_plane.renderer.enabled = false;
                }

                break;

            default:

                break;
        }


    }

    /// <summary>
    /// Does nothing until a push-based frame has created the label.
    /// </summary>
    public void forceTextRedraw()
    {
        if (pushCountdownText != null)
        {
            pushCountdownText.forceRedraw();
        }
    }

    private void updatePushBasedIndicator()
    {

        if (skill == null)
        {
            throw new System.Exception("Skill should be set before using PUSH_BASED duration type!");
        }

        if (textContainerObject == null)
        {
            textContainerObject = new GameObject();
            textContainerObject.transform.parent = this.transform;
            textContainerObject.name = "textContainer";
            textContainerObject.layer = 8;
            pushCountdownText = textContainerObject.AddComponent<TLabel>();
        }

        if (doItOnce)
        {
            textContainerObject.transform.localPosition = new Vector3(0, 0.1f, 0);
            textContainerObject.transform.localRotation = new Quaternion(0, 0, 0, 1);
            textContainerObject.transform.localScale = new Vector3(1, 1, 1);

            pushCountdownText.FontType = TFontType.White;
            pushCountdownText.VerticalAlgnment = VerticalAlignment.CENTER;
            pushCountdownText.HorizontalAlignment = HorizontalAlignment.CENTER;
            pushCountdownText.FontSize = 0.9f;
            // Derives the render id from this indicator object's hash code.
            pushCountdownText.MeshBuilderRenderId = gameObject.GetHashCode().ToString();
            pushCountdownText.RenderQueue = 3000;
            pushCountdownText.layer = 8;

            doItOnce = false;
        }

        // Rewritten every frame so the label follows the skill's remaining push count.
        pushCountdownText.Text = skill.DurationPush.ToString();

    }

    private void updateTimeBasedIndicator()
    {

        if (skill == null)
        {
            throw new System.Exception("Skill should be set before using TIME_BASED duration type!");
        }

        // The ratio r of remaining to original duration scales the plane's depth and shifts its
        // centre: at r = 0.5 the z scale is 0.46 and the z position is (5 - 2.5) + 0.05 = 2.55; at
        // r = 1 they are 0.92 and 0.05, so the bar shrinks toward one side as time runs out.
        cd_plane.transform.localScale = new Vector3(1.05f, 1.0f, 0.92f * (skill.DurationTime / skill.OriginalDurationTime));

        float objConst = 10;

        float objActualWidth = objConst * (skill.DurationTime / skill.OriginalDurationTime);

        cd_plane.transform.localPosition = new Vector3(cd_plane.transform.localPosition.x, cd_plane.transform.localPosition.y,
            (objConst / 2 - objActualWidth / 2) + 0.05f);
    }
}
