/*
 * Builds a plane-selection grid of 24 buttons in three rows (passenger, cargo, military), each row
 * with a full-width tab band behind it and an unlock button at its right edge. Awake finds the
 * Locks object, sizes the lock icons, lays out the grid from screen size, then calls RefreshLocks.
 * RefreshLocks reads that object's planeLockStatus, clears the lock on buttons whose status is 0
 * or 4, and hides a row's unlock button when its whole status range is 0. OnAlertClose passes the
 * alert-close event on to every button's PlaneSelected component.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuPlaneSelect : MonoBehaviour
{
	public GameObject alertBox;
	public GUITexture background;
	public GUITexture menuText;
	public GUITexture buttonRobinsonR22;
	public GUITexture buttonMD530;
	public GUITexture buttonBell407;
	public GUITexture buttonAS350;
	public GUITexture buttonEC225;
	public GUITexture buttonEC135;
	public GUITexture buttonP320;
	public GUITexture buttonBug;
	public GUITexture buttonDauphin;
	public GUITexture buttonCH47;
	public GUITexture buttonNH90;
	public GUITexture buttonJetRanger;
	public GUITexture buttonLakota;
	public GUITexture buttonFC902;
	public GUITexture buttonApache;
	public GUITexture buttonX3;
	public GUITexture buttonSeaKing;
	public GUITexture buttonBlackhawk;
	public GUITexture buttonUS101;
	public GUITexture buttonMD500;
	public GUITexture buttonCH53;
	public GUITexture buttonUH1;
	public GUITexture buttonQuadcopter;
	public GUITexture buttonComanche;
	public GUITexture tabPassenger;
	public GUITexture tabCargo;
	public GUITexture tabMilitary;
	public GUITexture unlockPassenger;
	public GUITexture unlockCargo;
	public GUITexture unlockMilitary;
	/// <summary>
	/// Lock icon textures; null entries are skipped when sizing.
	/// </summary>
	public GUITexture[] locks;
	/// <summary>
	/// Set in Awake from the GameObject named "Locks"; RefreshLocks and CheckLock read its
	/// planeLockStatus array.
	/// </summary>
	public Locks locksSingleton;

	public virtual void Awake()
	{
		float xDist;
		float xPosBase;
		float yPosTab;
		float imageSize;

		// GameObject.Find returns null when no object has that name, so a "Locks" object carrying
		// a Locks component must exist when this Awake runs.
		locksSingleton = (Locks) GameObject.Find("Locks").GetComponent(typeof(Locks));

		// Layout uses fractions of width: buttons are 10% of width square, columns start at 3.6%
		// and step 11%, leaving a 1% gap. At width 1000 that gives 100-pixel buttons at x = 36,
		// 146, 256 up to 806, the eighth ending at 906.
		xDist = .11f;
		xPosBase = .036f;
		imageSize = Screen.width * .1f;

		var lockSize = imageSize / 3;

		foreach (GUITexture l in locks)
		{
			if (!l) continue;
			// Wide lock icons keep a 2:1 shape and the rest become square, both a third of the
			// button size high; at width 1000 that is about 67x33 or 33x33, with x and y set to 0.
			if (l.pixelInset.width > l.pixelInset.height)
			{
				l.pixelInset = new Rect(0, 0, lockSize * 2, lockSize);
			}
			else
			{
				l.pixelInset = new Rect(0, 0, lockSize, lockSize);
			}
		}


		background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		menuText.pixelInset = new Rect(Screen.width * .05f, Screen.height * .85f, Screen.width * .5f, Screen.width * .1f);

		// On iOS the passenger and cargo rows sit at 50% and 30% of height, elsewhere at 60% and
		// 35%; the military row is at 10% on every platform.
		if (Locks.os == OS.iOS) yPosTab = Screen.height * .50f;
		else yPosTab = Screen.height * .60f;
		// The tab band starts a tenth of a button below the row and is 1.2 buttons tall, so it
		// reaches a tenth of a button past the buttons above and below.
		tabPassenger.pixelInset = new Rect(0, yPosTab - (imageSize * 0.1f), Screen.width, imageSize * 1.2f);
		unlockPassenger.pixelInset = new Rect(Screen.width * 0.9f, yPosTab + .10f, Screen.width * .10f, Screen.width * .05f);
		buttonRobinsonR22.pixelInset = new Rect(Screen.width * xPosBase, yPosTab, imageSize, imageSize);
		buttonMD530.pixelInset = new Rect(Screen.width * (xPosBase + xDist), yPosTab, imageSize, imageSize);
		buttonBell407.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 2), yPosTab, imageSize, imageSize);
		buttonAS350.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 3), yPosTab, imageSize, imageSize);
		buttonEC225.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 4), yPosTab, imageSize, imageSize);
		buttonEC135.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 5), yPosTab, imageSize, imageSize);
		buttonP320.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 6), yPosTab, imageSize, imageSize);
		buttonBug.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 7), yPosTab, imageSize, imageSize);

		if (Locks.os == OS.iOS) yPosTab = Screen.height * .30f;
		else yPosTab = Screen.height * .35f;
		tabCargo.pixelInset = new Rect(0, yPosTab - (imageSize * 0.1f), Screen.width, imageSize * 1.2f);
		unlockCargo.pixelInset = new Rect(Screen.width * 0.9f, yPosTab + .10f, Screen.width * .10f, Screen.width * .05f);
		buttonDauphin.pixelInset = new Rect(Screen.width * xPosBase, yPosTab, imageSize, imageSize);
		buttonCH47.pixelInset = new Rect(Screen.width * (xPosBase + xDist), yPosTab, imageSize, imageSize);
		buttonNH90.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 2), yPosTab, imageSize, imageSize);
		buttonJetRanger.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 3), yPosTab, imageSize, imageSize);
		buttonLakota.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 4), yPosTab, imageSize, imageSize);
		buttonFC902.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 5), yPosTab, imageSize, imageSize);
		buttonApache.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 6), yPosTab, imageSize, imageSize);
		buttonX3.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 7), yPosTab, imageSize, imageSize);

		yPosTab = Screen.height * (.10f);
		tabMilitary.pixelInset = new Rect(0, yPosTab - (imageSize * 0.1f), Screen.width, imageSize * 1.2f);
		unlockMilitary.pixelInset = new Rect(Screen.width * 0.9f, yPosTab + .10f, Screen.width * .10f, Screen.width * .05f);
		buttonSeaKing.pixelInset = new Rect(Screen.width * xPosBase, yPosTab, imageSize, imageSize);
		buttonBlackhawk.pixelInset = new Rect(Screen.width * (xPosBase + xDist), yPosTab, imageSize, imageSize);
		buttonUS101.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 2), yPosTab, imageSize, imageSize);
		buttonMD500.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 3), yPosTab, imageSize, imageSize);
		buttonCH53.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 4), yPosTab, imageSize, imageSize);
		buttonUH1.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 5), yPosTab, imageSize, imageSize);
		buttonQuadcopter.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 6), yPosTab, imageSize, imageSize);
		buttonComanche.pixelInset = new Rect(Screen.width * (xPosBase + xDist * 7), yPosTab, imageSize, imageSize);

		RefreshLocks();
	}

	public virtual void RefreshLocks()
	{
		// Indexes follow row*10+column: 11–18 passenger, 21–28 cargo, 31–38 military.
		CheckLock(buttonRobinsonR22, 11);
		CheckLock(buttonMD530, 12);
		CheckLock(buttonBell407, 13);
		CheckLock(buttonAS350, 14);
		CheckLock(buttonEC225, 15);
		CheckLock(buttonEC135, 16);
		CheckLock(buttonP320, 17);
		CheckLock(buttonBug, 18);
		CheckLock(buttonDauphin, 21);
		CheckLock(buttonCH47, 22);
		CheckLock(buttonNH90, 23);
		CheckLock(buttonJetRanger, 24);
		CheckLock(buttonLakota, 25);
		CheckLock(buttonFC902, 26);
		CheckLock(buttonApache, 27);
		CheckLock(buttonX3, 28);
		CheckLock(buttonSeaKing, 31);
		CheckLock(buttonBlackhawk, 32);
		CheckLock(buttonUS101, 33);
		CheckLock(buttonMD500, 34);
		CheckLock(buttonCH53, 35);
		CheckLock(buttonUH1, 36);
		CheckLock(buttonQuadcopter, 37);
		CheckLock(buttonComanche, 38);

		var isEmptyMilitary = true;
		var isEmptyCargo = true;
		var isEmptyPassenger = true;

		// Each scan covers a whole decade, 11–20, 21–30 and 31–40, including slots with no button,
		// so planeLockStatus needs at least 41 entries. A status of 4 clears a button's lock yet
		// still counts as non-zero here, keeping that row's unlock button shown.
		for (var i = 11; i <= 20; i++)
		{
			if (locksSingleton.planeLockStatus[i] != 0)
			{
				isEmptyPassenger = false;
				break;
			}
		}

		for (var i = 21; i <= 30; i++)
		{
			if (locksSingleton.planeLockStatus[i] != 0)
			{
				isEmptyCargo = false;
				break;
			}
		}

		for (var i = 31; i <= 40; i++)
		{
			if (locksSingleton.planeLockStatus[i] != 0)
			{
				isEmptyMilitary = false;
				break;
			}
		}

		// These calls only deactivate; nothing here reactivates an unlock button once hidden.
		if (isEmptyPassenger) unlockPassenger.gameObject.SetActive(false);
		if (isEmptyCargo) unlockCargo.gameObject.SetActive(false);
		if (isEmptyMilitary) unlockMilitary.gameObject.SetActive(false);
	}

	/// <summary>
	/// Statuses 0 and 4 clear the lock through the button's PlaneSelected component; any other
	/// value leaves the button as it is. A button without that component makes the call throw.
	/// </summary>
	public virtual void CheckLock(GUITexture button, int index)
	{
		if (locksSingleton.planeLockStatus[index] == 0 ||
			locksSingleton.planeLockStatus[index] == 4)
		{
			((PlaneSelected) button.GetComponent(typeof(PlaneSelected))).ClearLock();
		}
	}

	/// <summary>
	/// Each of the 24 buttons needs a PlaneSelected component; a missing one throws and the
	/// remaining buttons are not notified.
	/// </summary>
	public virtual void OnAlertClose()
	{
		((PlaneSelected) buttonRobinsonR22.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonMD530.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonBell407.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonAS350.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonEC225.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonEC135.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonP320.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonBug.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonDauphin.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonCH47.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonNH90.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonJetRanger.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonLakota.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonFC902.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonApache.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonX3.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonSeaKing.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonBlackhawk.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonUS101.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonMD500.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonCH53.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonUH1.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonQuadcopter.GetComponent(typeof(PlaneSelected))).OnAlertClose();
		((PlaneSelected) buttonComanche.GetComponent(typeof(PlaneSelected))).OnAlertClose();
	}

	public virtual void Main()
	{
	}
}
