/*
 * Loads the plane select menu and checks the button rows and lock icons against
 * Locks.planeLockStatus. One test edits the statuses before loading to show that an open row loses
 * its unlock banner. Another unlocks a plane after loading and calls OnAlertClose to show that its
 * icon clears without a reload.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlaneSelectTests : Play
{
	[Fact]
	public void RowsAndLocksShowTheExampleData()
	{
		Example.Run("load MenuPlaneSelect");
		AssertRect("buttonRobinsonR22", 46.08f, 432, 128, 128);
		AssertRect("buttonDauphin", 46.08f, 252, 128, 128);
		AssertRect("buttonSeaKing", 46.08f, 72, 128, 128);
		var locks = Find<MenuPlaneSelect>("MenuPlaneSelect").locks;
		// Each lock icon is a third of a 128-pixel button, about 42.67 pixels wide.
		Assert.All(locks, l => Assert.Equal(128 / 3f, l.pixelInset.width));
		// In the default data, only the Robinson R22 starts without a lock.
		Assert.Equal(new[] { "lockRobinsonR22" }, locks.Where(l => !l.enabled).Select(l => l.name));
		Assert.True(Shown("unlockPassenger") && Shown("unlockCargo") && Shown("unlockMilitary"));
	}

	[Fact]
	public void OpenRowLosesItsBannerAndStatusFourOnlyClearsTheIcon()
	{
		var status = Find<Locks>("Locks").planeLockStatus;
		// The statuses must be changed before the scene loads, since the menu reads them at load
		// time; zeroing 21 to 30 hides the cargo banner along with the X3 and Sea King locks.
		for (var i = 21; i <= 30; i++)
			status[i] = 0;
		// Status 4 at index 31 still leaves the military banner and the Blackhawk lock shown.
		status[31] = 4;
		Example.Run("load MenuPlaneSelect");
		Assert.False(Shown("unlockCargo"));
		Assert.False(Shown("lockX3") || Shown("lockSeaKing"));
		Assert.True(Shown("unlockMilitary") && Shown("lockBlackhawk"));
	}

	[Fact]
	public void AlertCloseClearsTheIconOfAPlaneNowOpen()
	{
		Example.Run("load MenuPlaneSelect");
		Find<Locks>("Locks").unlockPlane(12);
		// Closing the alert hides the MD530 lock after unlocking index 12, but leaves the Bell 407
		// lock in place.
		Find<MenuPlaneSelect>("MenuPlaneSelect").OnAlertClose();
		Assert.False(Shown("lockMD530"));
		Assert.True(Shown("lockBell407"));
	}
}
