/*
 * Saves and reads one integer version number under a single preference key; Load gives 0 when
 * reading throws or, by the PlayerPrefs default, when nothing is stored.
 */
using UnityEngine;

namespace AssemblyCSharp.DBObj
{
	public static class DBVersion
	{
		private const string DBVERSION_SAVE_PATH = "DBVersion";
		
		public static void Save (int newVersion)
		{
			DbUtils.SetDbInt (DBVERSION_SAVE_PATH, newVersion);
		}
		
		public static int Load ()
		{
			int dbVersion;
			
			try {
				dbVersion = PlayerPrefs.GetInt (DBVERSION_SAVE_PATH);
			} catch {
				dbVersion = 0;
			}
			
			return dbVersion;
		}
	}
}
