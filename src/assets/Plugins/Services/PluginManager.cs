using UnityEngine;

/// <summary>
/// The switchboard of the native plugins this build carries: which are active (in-app purchasing, the "more games"
/// link, Flurry analytics), and their start-up at boot.
/// </summary>
public class PluginManager
{
	/// <summary>Which plugins a build has switched on.</summary>
	[System.Serializable]
	public class ActivePlugins
	{
		public bool inAppPurchasing = true;
		public bool moreGames = true;
		public bool flurry = true;
	}

	private static PluginManager instance;
	private static ActivePlugins active = new ActivePlugins();

	/// <summary>The one plugin manager.</summary>
	public static PluginManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PluginManager();
			}
			return instance;
		}
	}

	/// <summary>The plugins switched on in this build.</summary>
	public static ActivePlugins activePlugins
	{
		get { return active; }
	}

	/// <summary>Starts the active plugins: the analytics session with MenuPlayer's key, the billing handler.</summary>
	public void InitializePlugins()
	{
		if (active.flurry)
		{
			GameObject menuPlayer = GameObject.Find("MenuPlayer");
			MenuPlayer player = menuPlayer != null ? menuPlayer.GetComponent<MenuPlayer>() : null;
			FlurryAgent.StartSession(player != null ? player.flurryApiKey : string.Empty);
		}
		if (active.inAppPurchasing)
		{
			StoreKitHandler handler = StoreKitHandler.Instance;
		}
	}
}
