/*
 * Keeps one persistent object that holds unlock state for planes and environments, rebuilds it
 * from PlayerPrefs when it wakes, and turns store purchase results into unlocks. Awake copies the
 * inspector lock arrays and then applies saved values over them. It also replays saved pack
 * unlocks and reads coins and play counters into statics. The unlock methods change the arrays and
 * write PlayerPrefs at once. The Is* queries read a plane's lock code, where 0 means open.
 * Purchase callbacks match a SKU against index-aligned tables and report back to
 * notificationListener by SendMessage.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Locks : MonoBehaviour
{
	[NonSerialized]
	public static OS os = OS.Android;
	[NonSerialized]
	public static Store store = Store.GooglePlay;
	[NonSerialized]
	public static Device device = Device.AndroidPhone;
	[NonSerialized]
	public static Quality quality = Quality.Highest;
	[NonSerialized]
	public static string[] appleSKUPlane;
	[NonSerialized]
	public static string[] appleSKUPack;
	[NonSerialized]
	public static string[] appleSKUEnvironment;
	/// <summary>
	/// Per-plane lock code set in the inspector and then overwritten from PlayerPrefs. 0 is open,
	/// and 4 counts as open in IsLocked and is saved as 0. Codes 1, 2, 3 and 5 are read by
	/// IsBuyable, IsInAppPurchase, IsYouTube and IsFacebook.
	/// </summary>
	public int[] planeLockStatus;
	/// <summary>
	/// Holds the inspector values, captured in Awake before saved state is applied; LockAll
	/// restores the lock arrays from it.
	/// </summary>
	private int[] origPlaneLockStatus;
	public int[] planeCoinCost;
	/// <summary>
	/// Per-environment lock code, where any value above 0 counts as locked.
	/// </summary>
	public int[] envLockStatus;
	private int[] origEnvLockStatus;
	public int[] envCoinCost;
	[NonSerialized]
	public static int coins;
	/// <summary>
	/// Receives PurchaseSuccess, PurchaseCancelled and PurchaseFailed messages; each send is
	/// skipped when this is unassigned.
	/// </summary>
	public GameObject notificationListener;
	[NonSerialized]
	private static Locks instance;
	public AirplaneStoreKitManager appleStoreKitManager;
	public AirplaneStoreKitEventListener appleStoreKitEventListener;
	[NonSerialized]
	public static int numberOfPlays;
	[NonSerialized]
	public static int rateAlertShown;
	public virtual void Awake()
	{
		// A later Locks destroys its own object. Destroy takes effect at the end of the frame, so
		// the rest of Awake still runs on that object and rewrites the static tables.
		if(instance)
			Destroy(transform.gameObject);
		else
		{
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
		}
		DeviceFlags();
		appleStoreKitManager = (AirplaneStoreKitManager)(GetComponent(typeof(AirplaneStoreKitManager)));
		appleStoreKitEventListener = (AirplaneStoreKitEventListener)(GetComponent(typeof(AirplaneStoreKitEventListener)));
		// The array sizes set the index ranges that PurchaseSuccessful and UnlockAll walk: 6
		// environments, 3 packs and 41 planes.
		appleSKUEnvironment = new string[6];
		appleSKUEnvironment[1] = "com.selrolin.helicopterflightsimulator.dusk";
		appleSKUEnvironment[2] = "com.selrolin.helicopterflightsimulator.wind";
		appleSKUEnvironment[3] = "com.selrolin.helicopterflightsimulator.night";
		appleSKUEnvironment[4] = "com.selrolin.helicopterflightsimulator.fog";
		appleSKUEnvironment[5] = "com.selrolin.helicopterflightsimulator.storm";
		appleSKUPack = new string[3];
		appleSKUPack[0] = "com.selrolin.helicopterflightsimulator.series1";
		appleSKUPack[1] = "com.selrolin.helicopterflightsimulator.series2";
		appleSKUPack[2] = "com.selrolin.helicopterflightsimulator.series3";
		appleSKUPlane = new string[41];
		appleSKUPlane[11] = "com.selrolin.helicopterflightsimulator.md530";
		appleSKUPlane[12] = "com.selrolin.helicopterflightsimulator.md530";
		appleSKUPlane[13] = "com.selrolin.helicopterflightsimulator.bell407";
		appleSKUPlane[14] = "com.selrolin.helicopterflightsimulator.as350";
		appleSKUPlane[15] = "com.selrolin.helicopterflightsimulator.ec225";
		appleSKUPlane[16] = "com.selrolin.helicopterflightsimulator.ec135";
		appleSKUPlane[17] = "com.selrolin.helicopterflightsimulator.cobra";
		appleSKUPlane[18] = "com.selrolin.helicopterflightsimulator.bug";
		appleSKUPlane[19] = "com.selrolin.helicopterflightsimulator.pdc10";
		appleSKUPlane[20] = "com.selrolin.airplane.dauphin";
		appleSKUPlane[21] = "com.selrolin.helicopterflightsimulator.dauphin";
		appleSKUPlane[22] = "com.selrolin.helicopterflightsimulator.ch47";
		appleSKUPlane[23] = "com.selrolin.helicopterflightsimulator.nh90";
		appleSKUPlane[24] = "com.selrolin.helicopterflightsimulator.jetranger";
		appleSKUPlane[25] = "com.selrolin.helicopterflightsimulator.lakota";
		appleSKUPlane[26] = "com.selrolin.helicopterflightsimulator.fc902";
		appleSKUPlane[27] = "com.selrolin.helicopterflightsimulator.apache";
		appleSKUPlane[28] = "com.selrolin.helicopterflightsimulator.x3";
		appleSKUPlane[29] = "com.selrolin.airplane.chc130";
		appleSKUPlane[30] = "com.selrolin.airplane.cil76";
		appleSKUPlane[31] = "com.selrolin.helicopterflightsimulator.seaking";
		appleSKUPlane[32] = "com.selrolin.helicopterflightsimulator.blackhawk";
		appleSKUPlane[33] = "com.selrolin.helicopterflightsimulator.us101";
		appleSKUPlane[34] = "com.selrolin.helicopterflightsimulator.md500";
		appleSKUPlane[35] = "com.selrolin.helicopterflightsimulator.ch53";
		appleSKUPlane[36] = "com.selrolin.helicopterflightsimulator.uh1";
		appleSKUPlane[37] = "com.selrolin.helicopterflightsimulator.quadcopter";
		appleSKUPlane[38] = "com.selrolin.helicopterflightsimulator.comanche";
		appleSKUPlane[39] = "com.selrolin.airplane.mglobalhawk";
		appleSKUPlane[40] = "com.selrolin.airplane.mx45";
		
		// These copies are taken before PlayerPrefs are applied, so they hold the inspector
		// defaults. Moving them after the loads would make LockAll restore the saved state
		// instead.
		origPlaneLockStatus = new int[planeLockStatus.Length];
		for(int i=0; i<planeLockStatus.Length; i++)
		{
			origPlaneLockStatus[i] = planeLockStatus[i];
		}
		
		origEnvLockStatus = new int[envLockStatus.Length];
		for(int j=0; j<envLockStatus.Length; j++)
		{
			origEnvLockStatus[j] = envLockStatus[j];
		}
		
		// Only keys that exist override the inspector value, so a plane with nothing saved keeps
		// its default code.
		for(int j=0; j<planeLockStatus.Length; j++)
		{
			if(PlayerPrefs.HasKey("planelock_" + j))
				planeLockStatus[j] = PlayerPrefs.GetInt("planelock_" + j);
		}
		for(int j=0; j<envLockStatus.Length; j++)
		{
			if(PlayerPrefs.HasKey("environmentlock_" + j))
				envLockStatus[j] = PlayerPrefs.GetInt("environmentlock_" + j);
		}
		// A saved pack value of 0 clears that pack's plane range again in memory, because
		// unlockPack writes only the pack key and not the per-plane keys.
		for(int j=0; j<3; j++)
		{
			if(PlayerPrefs.HasKey("packlock_" + j) && PlayerPrefs.GetInt("packlock_" + j) == 0)
				unlockPack(j);
		}
		coins = PlayerPrefs.GetInt("coins");
		numberOfPlays = PlayerPrefs.GetInt("plays", 0);
		rateAlertShown = PlayerPrefs.GetInt("rate_shown", 0);
	}
	public virtual void Start()
	{
		// Passes this GameObject to any components on the same object that handle these message
		// names; the store kit manager and listener are looked up on this same object in Awake.
		SendMessage("EventListenerSetLocks", gameObject);
		SendMessage("ManagerSetLocks", gameObject);
	}
	public virtual void DeviceFlags()
	{
		// An operating system string containing "OS 4.0" lowers quality to High; anything else,
		// including an empty string, gives Highest.
		string osString = SystemInfo.operatingSystem;
		if(!String.IsNullOrEmpty(osString) && osString.Contains("OS 4.0"))
			quality = Quality.High;
		else
			quality = Quality.Highest;
		// The default of 10 inches stays when the Android calls throw, as they do off Android, so
		// the device is then classed as a tablet.
		float screenSize = 10;
		try
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaClass metricsClass = new AndroidJavaClass("android.util.DisplayMetrics");
			AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
			AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getWindowManager");
			AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
			display.Call("getMetrics", metrics);
			float density          = metrics.Get<float>("density");
			
			int densityDpi         = metrics.Get<int>("densityDpi");
			
			int heightPixels       = metrics.Get<int>("heightPixels");
			int widthPixels        = metrics.Get<int>("widthPixels");
			float scaledDensity = metrics.Get<float>("scaledDensity");
			float xdpi = metrics.Get<float>("xdpi");
			float ydpi = metrics.Get<float>("ydpi");
			// Gives inches per axis as pixels over dpi. For example, 1080x1920 at 420 dpi gives
			// 2.57 and 4.57 inches, a diagonal near 5.25, which is below 6.2 and so counts as a
			// phone.
			float widthInInch = widthPixels/xdpi;
			float heightInInch = heightPixels/ydpi;
			screenSize = widthInInch * widthInInch + heightInInch * heightInInch;
			screenSize = Mathf.Sqrt(screenSize);
		}
		catch (Exception e)
		{
			Debug.Log(e);
		}
		if(screenSize < 6.2f)
			device = Device.AndroidPhone;
		else
			device = Device.AndroidTablet;
	}
	public virtual void SaveToPrefs()
	{
		for(int j=0; j<planeLockStatus.Length; j++)
		{
			int value = planeLockStatus[j];
			// Code 4 is written as 0, so a plane that IsLocked treats as open stays open after a
			// reload; other codes are saved unchanged.
			if(value != 0 && value == 4)
				value = 0;
			PlayerPrefs.SetInt("planelock_" + j, value);
		}
		for(int j=0; j<envLockStatus.Length; j++)
		{
			PlayerPrefs.SetInt("environmentlock_" + j, envLockStatus[j]);
		}
	}
	public virtual void PurchaseSuccessful (string sku)
	 {
	 	Debug.Log("PurchaseSuccessful called for: " + sku);
		bool isPack = false;
	 	// Each table is scanned in full, so a SKU stored at several indices unlocks each of them.
	 	// An unknown SKU unlocks nothing but still reports success.
	 	for(int j=0; j<appleSKUPlane.Length; j++)
	 	{
	 		if(appleSKUPlane[j] != null && sku == appleSKUPlane[j])
	 		{
	 			Debug.Log("Found sku plane index: " + j);
	 			unlockPlane(j);
	 		}
	 	}
	 	for(int j=0; j<appleSKUEnvironment.Length; j++)
	 	{
	 		if(appleSKUEnvironment[j] != null && sku == appleSKUEnvironment[j])
	 		{
	 			Debug.Log("Found sku environment index: " + j);
	 			unlockEnv(j);
	 		}
	 	}
		for(int j=0; j<appleSKUPack.Length; j++)
	 	{
	 		if(appleSKUPack[j] != null && sku == appleSKUPack[j])
	 		{
	 			Debug.Log("Found sku pack index: " + j);
	 			unlockPack(j);
				isPack = true;
	 		}
	 	}
		// The listener gets true when the SKU matched no pack, as for a plane or environment, and
		// false when it matched a pack.
		if(notificationListener)
			notificationListener.SendMessage("PurchaseSuccess", !isPack);
	}
	public virtual void PurchaseCancelled (string error)
	{
		Debug.Log("PurchaseCancelled called with error: " + error);
		if(notificationListener)
			notificationListener.SendMessage("PurchaseCancelled", error);
	}
	public virtual void PurchaseFailed (string error)
	{
		Debug.Log("PurchaseFailed called with error: " + error);
		if(notificationListener)
			notificationListener.SendMessage("PurchaseFailed", error);
	}
	public virtual void unlockPlane(int planeIndex)
	{
		// Writes through to PlayerPrefs at once; the index must lie within planeLockStatus.
		planeLockStatus[planeIndex] = 0;
		PlayerPrefs.SetInt("planelock_" + planeIndex, 0);
	}
	public virtual void unlockPack(int packIndex)
	{
		int floor = 0;
		int ceiling = 0;
		// Packs 0, 1 and 2 map to planes 11-20, 21-30 and 31-40 inclusive. Any other index leaves
		// both bounds at 0, so only plane 0 is cleared.
		if(packIndex == 0)
		{
			floor = 11;
			ceiling = 20;
		}
		else if(packIndex == 1)
		{
			floor = 21;
			ceiling = 30;
		}
		else if(packIndex == 2)
		{
			floor = 31;
			ceiling = 40;
		}
		for(int j = floor; j <= ceiling; j++)
		{
			planeLockStatus[j] = 0;
		}
		// Only the pack flag is saved, and Awake replays it at startup.
		PlayerPrefs.SetInt("packlock_" + packIndex, 0);
	}
	public virtual void unlockEnv(int envIndex)
	{
		envLockStatus[envIndex] = 0;
		PlayerPrefs.SetInt("environmentlock_" + envIndex, 0);
	}
	public virtual bool IsLocked(int planeIndex)
	{
		// A code above 0 locks the plane unless it is 4, which reads as open; 0 and negative codes
		// are open.
		if(planeLockStatus[planeIndex] > 0)
		{
			if(planeLockStatus[planeIndex] == 4)
				return false;
			return true;
		}
		return false;
	}
	public virtual bool IsEnvLocked(int envIndex)
	{
		if(envLockStatus[envIndex] > 0)
			return true;
		return false;
	}
	public virtual bool IsFacebook(int planeIndex)
	{
		if(planeLockStatus[planeIndex] == 5)
			return true;
		return false;
	}
	public virtual bool IsRate(int planeIndex)
	{		
		// Returns false for every index.
		return false;
	}
	public virtual bool IsYouTube(int planeIndex)
	{
		if(planeLockStatus[planeIndex] == 3)
			return true;
		return false;
	}
	public virtual bool IsInAppPurchase(int planeIndex)
	{
		if(planeLockStatus[planeIndex] == 2)
			return true;
		return false;
	}
	public virtual bool IsBuyable(int planeIndex)
	{
		if(planeLockStatus[planeIndex] == 1)
			return true;
		return false;
	}
	public virtual void LockAll()
	{
		// DeleteAll removes every PlayerPrefs key, including coins, plays and rate_shown. The
		// static coins and counters in memory keep their values until the next Awake.
		PlayerPrefs.DeleteAll();
		for(int j=0; j<planeLockStatus.Length; j++)
		{
			planeLockStatus[j] = origPlaneLockStatus[j];
		}
		for(int j=0; j<envLockStatus.Length; j++)
		{
			envLockStatus[j] = origEnvLockStatus[j];
		}
	}
	public virtual void UnlockAll()
	{
		// Loops over the SKU table lengths, 41 planes and 6 environments, so planeLockStatus and
		// envLockStatus need at least that many entries. Each unlock is saved at once; pack flags
		// are not written.
		for(int j=0; j<appleSKUPlane.Length; j++)
		{
			unlockPlane(j);
		}
		for(int j=0; j<appleSKUEnvironment.Length; j++)
		{
			unlockEnv(j);
		}
	}
}
