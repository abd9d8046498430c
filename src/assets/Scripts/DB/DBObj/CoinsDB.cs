using UnityEngine;

namespace AssemblyCSharp.DBObj
{
	public class CoinsDB
	{
		private const string COIN_PREF_KEY = "coins";
		private const bool IMPLICIT_SAVE_ON_COINCOUNT_CHANGE = true;
		
		private static CoinsDB singletonInstance;
		
		private bool isChanged = false;
		private int coinCount = -1; // -1 stands for: coins have not been loaded yet
		
		public delegate void CoinChangedHandler (int newCoinAmount);

		public event CoinChangedHandler OnCoinChanged;
		
		private CoinsDB ()
		{

		}

		public int CoinCount {
			get {
				// -1 marks "not loaded", so the first read pulls the stored value.
				if (coinCount == -1) {
					load ();
				}
				return coinCount;
			}
			set {
				UnityEngine.Debug.Log("NEW COIN: " + coinCount);
				if (value != coinCount) {
					coinCount = value;
					isChanged = true;
					// Every change is written immediately, and save raises OnCoinChanged.
					save ();
				}
			}
		}

		public void save ()
		{
			// The event fires only when a change was written, never on load.
			if (isChanged) {
				DbUtils.SetDbInt (COIN_PREF_KEY, coinCount);
				isChanged = false;

				if (OnCoinChanged != null) {
					OnCoinChanged (coinCount);				
				}
			}
		}

		public int load ()
		{
			// Loading drops any unsaved change.
			isChanged = false;
			
			int loadedCoinCount = DbUtils.GetDbInt (COIN_PREF_KEY);
			
			if (loadedCoinCount == -1) { // key not set or could not be received
				// default value if key is not found
				coinCount = 0;
				// no implicit save here, because this is just a default value
				// and shall not overwrite something like
				// correctly saved coinCount = 0
				// (with a PREF key set)
			} else {
				// use correct/ saved value
				coinCount = loadedCoinCount;
			}

			return coinCount;
		}

		public static CoinsDB getInstance ()
		{
			if (singletonInstance == null) {
				singletonInstance = new CoinsDB ();
			}

			return singletonInstance;
		}
	}
}
