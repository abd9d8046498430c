/// <summary>
/// This should save the current tour and the name of the
/// snail which has just ended its game.
/// PlayerPrefs were chosen instead of storing it into a
/// file as well as it was done with the SkillsDB to store
/// also the skills which were just acquired.
/// This way there is no need to read the file
/// and parse it to use the information.
/// </summary>

using UnityEngine;

namespace AssemblyCSharp.DBObj
{
	public static class PlayerProgressDB
	{
		private const string PLAYERPROGRESS_SAVE_PATH = "PlayerProgress";
		
		// This will just contain the current tour.
		// The name of the player is saved through
		// the playing snail, which is saved
		// previously and maintained with its skills.
		public static void Save (int currentTour)
		{
			// Stored as an int under this key. Load reads it back with PlayerPrefs.GetInt.
			DbUtils.SetDbInt (PLAYERPROGRESS_SAVE_PATH, currentTour);
		}

		public static int Load ()
		{
			int tour;
			try {
				// A missing key reads as 0 without throwing. The catch writes 0 first and then
				// reads it back.
				tour = PlayerPrefs.GetInt (PLAYERPROGRESS_SAVE_PATH);
			} catch {
				// Saving the data to the playerpref key
				// will create a new one, because it does
				// not exist.
				Save (0);
				// Set tour to 0
				tour = PlayerPrefs.GetInt (PLAYERPROGRESS_SAVE_PATH);
				// reload it for further errors
			}
			return tour;
		}
		
		public static void Reset() {
			DbUtils.SetDbString(PLAYERPROGRESS_SAVE_PATH, string.Empty);
		}
	}
}
