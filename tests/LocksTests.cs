/*
 * Checks Locks as it behaves in a running scene. The tests cover the saved preferences it reads at
 * start, how purchases and their notices change slots and prefs, what each status code answers,
 * and how slots save, unlock and reset. They also check that one Locks object outlives scene loads
 * and how display and system choose device and quality. Listener records, in order, each notice
 * that Locks sends to its notification listener.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Listener : MonoBehaviour
{
	public List<string> heard = new List<string>();

	/// <summary>
	/// The test expects True for the plane and environment products and False for the pack.
	/// </summary>
	public void PurchaseSuccess(bool plane)
	{
		heard.Add("success " + plane);
	}

	public void PurchaseCancelled(string error)
	{
		heard.Add("cancelled " + error);
	}

	public void PurchaseFailed(string error)
	{
		heard.Add("failed " + error);
	}
}

public class LocksTests : Play
{
	static Locks Locks
	{
		get { return Find<Locks>("Locks"); }
	}

	[Fact]
	public void AwakeReadsSavedLocksAndPacks()
	{
		// Prefs are set before Example.Start so that Locks reads them while the scene is built.
		PlayerPrefs.SetInt("planelock_12", 0);
		PlayerPrefs.SetInt("environmentlock_2", 0);
		PlayerPrefs.SetInt("packlock_1", 0);
		// Pack 1 saved as 0 is expected to open slots 21 to 30, while pack 2 saved as 1 leaves
		// slot 31 locked.
		PlayerPrefs.SetInt("packlock_2", 1);
		PlayerPrefs.SetInt("coins", 50);
		PlayerPrefs.SetInt("plays", 7);
		Example.Start(1280, 720, 320);
		Assert.False(Locks.IsLocked(12) || Locks.IsEnvLocked(2) || Locks.IsLocked(21) || Locks.IsLocked(30));
		Assert.True(Locks.IsLocked(13) && Locks.IsEnvLocked(1) && Locks.IsLocked(31));
		// No rateAlertShown key is saved, so 0 is expected.
		Assert.Equal((50, 7, 0), (Locks.coins, Locks.numberOfPlays, Locks.rateAlertShown));
	}

	[Fact]
	public void PurchasesOpenTheirSlotsAndTellTheListener()
	{
		var listener = new GameObject("Listener").AddComponent<Listener>();
		Locks.notificationListener = listener.gameObject;
		Locks.PurchaseSuccessful("com.selrolin.helicopterflightsimulator.bell407");
		Locks.PurchaseSuccessful("com.selrolin.helicopterflightsimulator.night");
		Locks.PurchaseSuccessful("com.selrolin.helicopterflightsimulator.series3");
		Locks.PurchaseCancelled("by user");
		Locks.PurchaseFailed("declined");
		// The three purchases are expected to open plane 13, environment 3 and pack slots 31 to
		// 40; plane 14 and environment 4 stay locked.
		Assert.False(Locks.IsLocked(13) || Locks.IsEnvLocked(3));
		Assert.All(Enumerable.Range(31, 10), i => Assert.False(Locks.IsLocked(i)));
		Assert.True(Locks.IsLocked(14) && Locks.IsEnvLocked(4));
		// Reading with a default of 2 shows that a 0 was really saved rather than missing.
		Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("planelock_13", 2), PlayerPrefs.GetInt("environmentlock_3", 2), PlayerPrefs.GetInt("packlock_2", 2)));
		Assert.Equal(new[] { "success True", "success True", "success False", "cancelled by user", "failed declined" }, listener.heard);
	}

	[Fact]
	public void EachStatusAnswersItsQuery()
	{
		var status = Locks.planeLockStatus;
		var answers = new List<string>();
		// The loop runs statuses 0 to 5 through slot 12. Statuses 0 and 4 both read as open, 1 as
		// buyable, 2 as in-app purchase, 3 as YouTube and 5 as Facebook, and no status answers
		// IsRate.
		for (status[12] = 0; status[12] <= 5; status[12]++)
			answers.Add(string.Join(",", Locks.IsLocked(12), Locks.IsBuyable(12), Locks.IsInAppPurchase(12), Locks.IsYouTube(12), Locks.IsFacebook(12), Locks.IsRate(12)));
		Assert.Equal(new[]
		{
			"False,False,False,False,False,False",
			"True,True,False,False,False,False",
			"True,False,True,False,False,False",
			"True,False,False,True,False,False",
			"False,False,False,False,False,False",
			"True,False,False,False,True,False",
		}, answers);
	}

	[Fact]
	public void SaveLockAllAndUnlockAll()
	{
		Locks.planeLockStatus[15] = 4;
		Locks.envLockStatus[5] = 0;
		Locks.SaveToPrefs();
		// Status 4 is expected to save as 0, while slot 16 keeps its starting 2.
		Assert.Equal((0, 2, 0), (PlayerPrefs.GetInt("planelock_15"), PlayerPrefs.GetInt("planelock_16"), PlayerPrefs.GetInt("environmentlock_5")));
		Locks.UnlockAll();
		Assert.All(Enumerable.Range(0, 41), i => Assert.False(Locks.IsLocked(i)));
		Assert.All(Enumerable.Range(0, 6), i => Assert.False(Locks.IsEnvLocked(i)));
		// LockAll is expected to delete the saved keys and bring back the starting statuses, so
		// slot 11 stays open.
		Locks.LockAll();
		Assert.False(PlayerPrefs.HasKey("planelock_15"));
		Assert.True(Locks.IsLocked(15) && Locks.IsEnvLocked(5) && !Locks.IsLocked(11));
	}

	[Fact]
	public void OneLocksLivesAcrossScenes()
	{
		Locks.unlockPlane(20);
		// The unlock of slot 20 is expected to survive two loads because only one Locks object
		// remains.
		Example.Run("load MenuOptions");
		Example.Run("load MainMenu");
		Assert.Single(Host.objects, g => g.name == "Locks");
		Assert.False(Locks.IsLocked(20));
	}

	[Fact]
	public void DisplayAndSystemSetDeviceAndQuality()
	{
		// This reads the default display of 1280x720 at 320 dpi.
		Assert.Equal((Device.AndroidPhone, Quality.Highest), (Locks.device, Locks.quality));
		var system = SystemInfo.operatingSystem;
		SystemInfo.operatingSystem = "iPhone OS 4.0.1";
		Example.Start(2048, 1536, 264);
		// The real system string is put back at once so that other tests see it.
		SystemInfo.operatingSystem = system;
		Assert.Equal((Device.AndroidTablet, Quality.High), (Locks.device, Locks.quality));
	}
}
