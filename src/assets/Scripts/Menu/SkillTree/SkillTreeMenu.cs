/*
 * Drives the skill tree screen. In normal mode it registers its camera and itself with the
 * MenuHandler and checks in to the scene; in stand-alone debug mode it sets up the header itself
 * and turns its camera on. refreshScene redraws every skillSetup icon under it from the shared
 * TemporarySkillTree that InitializeSkillTree creates for the current snail. The back button asks
 * whether to save when that tree has spent points, then returns to the character sheet.
 */
using UnityEngine;
using AssemblyCSharp;

///<class>SkillTreeMenu</class>
public class SkillTreeMenu : MonoBehaviour
{
    public static bool dbg_mode = false;

    public GameObject sceneRoot;

    public BaseThreeStateButton backButton;

    public Camera skillTreeCamera;

    public TextBoxBehaviour headerText;

    public bool dbg_standAloneMode;

    private MenuHandler menuHandler;
    private skillSetup[] skillIcons;

    void Awake()
    {
        // Awake runs before any Start, so skillSetup.Start already sees this flag when it decides
        // whether to fetch the MenuHandler.
        SkillTreeMenu.dbg_mode = this.dbg_standAloneMode;
    }

    void Start()
    {
        backButton.clicked += backButtonClicked;
        if (!this.dbg_standAloneMode)
        {
            menuHandler = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
            menuHandler.skillTreeCamera = skillTreeCamera;
            menuHandler.skillTreeMenu = this;
            menuHandler.CheckInScene(menuHandler.skillTreeSceneId, gameObject);
        }
        else
        {
            this.Initialize();
            if (!this.skillTreeCamera.enabled)
            {
                this.skillTreeCamera.enabled = true;
            }
        }
    }

    public void Initialize()
    {
        headerText.Text = "Skills";
        headerText.MaterialRenderQueue = 4000;
    }

    public void InitializeSkillTree()
    {
        TemporarySkillTree.createNewInstance(MenuPlayer.getMenuPlayerInstance().CurrentSnail);
    }

    public void refreshScene()
    {
        if (skillIcons == null)
        {
            // The child icons are looked up once and cached, so icons added later are not
            // refreshed.
            skillIcons = GetComponentsInChildren<skillSetup>();
        }
        foreach (skillSetup ss in skillIcons)
        {
            ss.refresh();
        }
    }

    private void backButtonClicked(BaseThreeStateButton b)
    {
        if (TemporarySkillTree.getInstance().IsChanged)
        {
            ConfirmWindow cw = new ConfirmWindow("Do you want to save\nthe modifications?");
            cw.OnButtonClick += confirmSkillsSave;
            cw.Parent = this.sceneRoot;
            cw.OffsetToGlobalPosition = new Vector3(0, 0, -2);
            cw.showConfirmDialog();
        }
        else
        {
            menuHandler.LoadScene(menuHandler.characterSheetSceneId);
        }
    }

    private void confirmSkillsSave(ConfirmWindow sender, bool dialogResult)
    {
        if (dialogResult)
        {
            TemporarySkillTree.getInstance().saveChanges();
        }
        // The scene is left whether or not the user chose to save; unsaved levels live only in the
        // TemporarySkillTree instance until it is recreated.
        menuHandler.LoadScene(menuHandler.characterSheetSceneId);
    }
}
