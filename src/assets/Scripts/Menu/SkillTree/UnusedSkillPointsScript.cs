/*
 * Each frame on the skill tree scene, shows the shared TemporarySkillTree's remaining points,
 * skipping frames before that tree exists.
 */
using AssemblyCSharp;
using UnityEngine;

public class UnusedSkillPointsScript : MonoBehaviour
{
    public TextBoxBehaviour unusedSkillPointsText;

    void Update()
    {
        if (MenuHandler.GetInstance().LoadedScene == MenuHandler.GetInstance().skillTreeSceneId)
        {
            // retrieve the temporary stuff in the scene
            if (TemporarySkillTree.getInstance() == null)
                return;
            unusedSkillPointsText.Text = string.Format("Skill points:{0}", TemporarySkillTree.getInstance().UnUsedSkillPoints.ToString());
        }
    }
}
