using UnityEngine;

namespace AssemblyCSharp.DBObj
{
	public static class PurchasedCoins
	{
		private const string PURCHASED_COINS_SAVE_PATH = "PurchasedCoins";
		
		// Boolean don't have to be initialized when static,
		// BUT only when used as a class variable. Local variables
		// require initialisation before usage.
		private static bool isInitialized;
		/// <summary>
		/// Valid only while isInitialized is true. Every method sets that flag, so PlayerPrefs is
		/// read at most once per run.
		/// </summary>
		private static bool localCache = false;
		
		// only 0 or 1 is stored in the PlayerPrefs
		public static void Save (bool hasPurchased)
		{
			localCache = hasPurchased;
			
			if (localCache)
				DbUtils.SetDbInt (PURCHASED_COINS_SAVE_PATH, 1);
			else
				DbUtils.SetDbInt (PURCHASED_COINS_SAVE_PATH, 0);
			
			isInitialized = true;
		}

		public static bool Load ()
		{
			
			if (isInitialized)
				return localCache;
			
			int hasPurchasedKind;
			
			try {
				
				hasPurchasedKind = PlayerPrefs.GetInt (PURCHASED_COINS_SAVE_PATH);
				
			} catch {
				
				// On a read failure the key is reset to 0, meaning not purchased, before it is
				// read again.
				Reset ();
				
				hasPurchasedKind = PlayerPrefs.GetInt (PURCHASED_COINS_SAVE_PATH);
				
			}

			// Any non-zero stored value counts as purchased.
			localCache = !(hasPurchasedKind == 0);
			isInitialized = true;
			
			return localCache;
		}
		
		public static void Reset ()
		{
			localCache = false;
			DbUtils.SetDbInt (PURCHASED_COINS_SAVE_PATH, 0);
			
			isInitialized = true;
		}
	}
}
