using AssemblyCSharp.DBObj;

namespace AssemblyCSharp
{
    /// <summary>
    /// Initalizes the achievements for the player.
    /// </summary>
    public class AchievementInitializer
    {
        /// <summary>
        /// Initalizes all the achievements.
        /// </summary>
        /// <param name="owner">The owner of these Achievements.</param>
        public static void init(MenuPlayer owner)
        {
            Achievements achievements = owner.Achievements;
            
            // The whole achievement definition travels as one string; addAchievementString is left
            // to split and read it.
            achievements.addAchievementString("test,-1,teszt,race_number_of_skills_used&3&EQUALS+");
        }
    }
}
