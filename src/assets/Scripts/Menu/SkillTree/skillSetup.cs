/*
 * One clickable skill icon in the skill tree. Start sets the icon's UV map, builds a rank label
 * under its levelIndicator child and subscribes to the tree slider. refresh colours the icon by
 * whether its tier is open and shows level/maximum, in red for levels added this session, green at
 * maximum and white otherwise. A completed click stores this icon's code and material in static
 * fields and loads the skill screen. When the slider moves, the label is blanked once it rises
 * above a fixed height.
 */
using UnityEngine;
using AssemblyCSharp;
using AssemblyCSharp.Reference;

public class skillSetup: MonoBehaviour {
	public Material material;
	public int skillCode = 10;

	/// <summary>
	/// Shared by all icons and set by the last completed click.
	/// </summary>
	public static int skillToShow = 0;
	public static Material materialToShow;

	public bool mouseDownOccured;
	private MenuHandler menuHandler;
	private TextBoxBehaviour rankText;
	private slider treeSlider;

	// Use this for initialization
	void Start ()
    {
        // In stand-alone debug mode menuHandler stays null, and mouseup skips loading a scene.
        if (!SkillTreeMenu.dbg_mode)
        {
            this.menuHandler = MenuHandler.GetInstance();
        }
        // setting up the UV map of fields

		if (material != null) {
			// The mesh's UVs are replaced with the entry for this skill code; the material field
			// only gates this step.
			this.gameObject.GetComponent<MeshFilter>().mesh.uv = SkillIconLoader.getSkillMaterial(skillCode);
		}

		// create the level text
        GameObject levelText = this.transform.FindChild("levelIndicator").gameObject;

        GameObject rankTextGo = new GameObject();
        rankTextGo.name = "rankText";
        rankTextGo.transform.parent = levelText.transform;

        rankTextGo.transform.resetToOrigin(false);
        rankTextGo.transform.localPosition = new Vector3(0.3f, 0f, 0.5f);
        this.rankText = rankTextGo.AddComponent<TextBoxBehaviour>();

        this.rankText.alignment = TextAlignment.Center;
        this.rankText.axis = TextBoxBehaviour.Axis.Y;
        this.rankText.font = CharacterDescriptorDB.FontType.white2;
        this.rankText.size = 0.9f;

        // Every icon finds the same slider by object name, so a scene without SkillTreeHitbox
        // fails here with a null reference.
        this.treeSlider = GameObject.Find("SkillTreeHitbox").GetComponent<slider>();
        this.treeSlider.OnPositionChanged += this.onSliderMoved;
	}

	void OnMouseUp()
	{
		mouseup();
	}

	void OnMouseDown()
	{
		mousedown();
	}

    public void mousedown()
    {
        this.mouseDownOccured = true;
    }

	public void mouseup() {
		// A release without a press on this icon, such as a drag that began elsewhere, is ignored.
		if (!this.mouseDownOccured) {
			return;
		}

		this.mouseDownOccured = false;

		skillToShow = this.skillCode;
		materialToShow = material;

        AudioClipRepository.getInstance().playAudioSource(AudioClipRepository.getInstance().menu_buttonClick, false, AudioType.DEFAULT);

        if (!SkillTreeMenu.dbg_mode)
        {
		    this.menuHandler.LoadScene(this.menuHandler.skillScreenSceneId);
        }
	}
	
	public void refresh () {
        var pSkillTree = TemporarySkillTree.getInstance();
		
		//Tier related stuff
		if (pSkillTree.canLearnSkillInTier(SkillCode.GetSkillParams(this.skillCode, 1).Tier, this.skillCode)) {
            // Light grey marks a tier that can be learned, dark grey one that is locked.
            this.renderer.material.color = new Color(235f / 255f, 235f / 255f, 235f / 255f, 1f);
		} else {
			this.renderer.material.color = new Color(81f / 255f, 81f / 255f, 86f / 255f, 1f);
		}

        // Red for levels added this session takes priority over green for maximum level.
        if (pSkillTree.isSkillDirty(this.skillCode))
        {
            this.rankText.font = CharacterDescriptorDB.FontType.red;
        }
        else
        {
            if (pSkillTree.isSkillAtMaximumLevel(this.skillCode))
            {
                this.rankText.font = CharacterDescriptorDB.FontType.green;
            }
            else
            {
                this.rankText.font = CharacterDescriptorDB.FontType.white2;
            }
        }

        // For example, level 2 of a skill with maximum 5 reads 2/5.
        this.rankText.Text = string.Format("{0}/{1}", pSkillTree.getSkillLevel(this.skillCode), SkillCode.GetSkillParams(this.skillCode, 1).MaximumLevel);

        this.rankText.forceRedraw();
	}

    // Hides the rank text when it is scrolled above the visible area
    void onSliderMoved(slider sender)
    {
        // The slider can fire before Start has built the label or before a tree session exists.
        if (this.rankText == null || TemporarySkillTree.getInstance() == null)
        {
            return;
        }

        if (this.rankText.transform.position.y > 7.2f)
        {
            this.rankText.Text = string.Empty;
        }
        else
        {
            this.rankText.Text = string.Format("{0}/{1}",
                TemporarySkillTree.getInstance().getSkillLevel(this.skillCode),
                SkillCode.GetSkillParams(this.skillCode, 1).MaximumLevel);
        }

        this.rankText.forceRedraw();
    }
}
