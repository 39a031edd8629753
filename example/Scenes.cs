/*
 * Builds each named scene from code and, for MainMenu, MenuOptions, MenuPlaneSelect and Tutorial,
 * first adds a Locks object with its store components. Example.Start makes Build the host's
 * buildScene, so Build runs again at each level load, after every object not kept has been
 * destroyed. Fill uses reflection to make one GUITexture object per public field left empty, named
 * after the field. Scripts that refer to one another, such as the menu and its alert or the
 * tutorial's arrows and airports, are wired by hand after Fill.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The game's scenes, built in code as their files would hold them.
public static class Scenes
{
	public static void Build(string scene)
	{
		System.Console.WriteLine("-- scene " + scene + " --");
		if (new[] { "MainMenu", "MenuOptions", "MenuPlaneSelect", "Tutorial" }.Contains(scene))
			Locks();
		if (scene == "MainMenu")
			MainMenu();
		else if (scene == "MenuOptions")
			Fill(new GameObject("MenuOptions").AddComponent<MenuOptions>());
		else if (scene == "MenuPlaneSelect")
			MenuPlaneSelect();
		else if (scene == "Tutorial")
			Tutorial();
	}

	static void Locks()
	{
		var locks = new GameObject("Locks").AddComponent<Locks>();
		// Slots 0 to 11 start at 0 and slots 12 to 40 at 2; the tests read status 0 as open and 2
		// as locked for in-app purchase.
		locks.planeLockStatus = Enumerable.Range(0, 41).Select(i => i <= 11 ? 0 : 2).ToArray();
		locks.envLockStatus = Enumerable.Range(0, 6).Select(i => i == 0 ? 0 : 2).ToArray();
		// The listener finds the manager with GetComponent on its own object, so both must sit on
		// the Locks object.
		locks.gameObject.AddComponent<AirplaneStoreKitManager>();
		locks.gameObject.AddComponent<AirplaneStoreKitEventListener>();
	}

	static void MainMenu()
	{
		var menu = new GameObject("Menu").AddComponent<Menu>();
		Fill(menu);
		foreach (var button in new[] { menu.buttonPlay, menu.buttonOptions, menu.buttonTutorial, menu.buttonExit, menu.buttonRestorePurchases })
			button.gameObject.AddComponent<HighlightButton>();
		menu.alert = new GameObject("Alert").AddComponent<Alert>();
		// These are set before Fill so that Fill keeps the menu's two buttons and makes only the
		// three message objects; it still returns all five.
		menu.alert.buttonOk = menu.restoreWaitAlertOk;
		menu.alert.buttonCancel = menu.restoreWaitAlertCancel;
		foreach (var child in Fill(menu.alert))
		{
			// Parenting hides the children along with the alert, because activeInHierarchy checks
			// the parent.
			child.transform.parent = menu.alert.transform;
			// Messages get a 600x200 rect at (340, 300), and the Ok and Cancel buttons a 300x100
			// rect at (490, 180).
			child.pixelInset = child.name.Contains("Message") ? new Rect(340, 300, 600, 200) : new Rect(490, 180, 300, 100);
		}
		menu.alert.gameObject.SetActive(false);
	}

	static void MenuPlaneSelect()
	{
		var select = new GameObject("MenuPlaneSelect").AddComponent<MenuPlaneSelect>();
		Fill(select);
		// The aircraft buttons stand in the order of their slots: 11 to 18, 21 to 28, 31 to 38.
		var buttons = typeof(MenuPlaneSelect).GetFields().Where(f => f.Name.StartsWith("button")).Select(f => (GUITexture) f.GetValue(select)).ToArray();
		select.locks = new GUITexture[buttons.Length];
		for (var i = 0; i < buttons.Length; i++)
		{
			var plane = buttons[i].gameObject.AddComponent<PlaneSelected>();
			// For example, i = 9 gives 11 + 1 * 10 + 1 = 21 + 1 = 22, the second button of the
			// second row.
			plane.planeIndex = 11 + i / 8 * 10 + i % 8;
			// For example, a field named buttonX gets a lock icon object named lockX, stored in
			// both select.locks and the plane's lockIcon.
			plane.lockIcon = select.locks[i] = Texture("lock" + buttons[i].name.Substring("button".Length));
			plane.lockIcon.pixelInset = new Rect(0, 0, 32, 32);
		}
	}

	static void Tutorial()
	{
		var aircraft = new GameObject("Aircraft");
		var settings = aircraft.AddComponent<Settings>();
		settings.target = aircraft.transform;
		for (var n = 1; n <= 3; n++)
			new GameObject("Airport" + n + "SafeLandingZone").transform.position = new Vector3(n == 2 ? 1000 : 0, 0, n == 1 ? 1000 : n == 3 ? -1000 : 0);
		foreach (var outlined in new[] { true, false })
		{
			var arrow = new GameObject(outlined ? "arrowOutlined" : "arrowPlain");
			arrow.AddComponent<UITexture>();
			var mission = arrow.AddComponent<MissionScript>();
			mission.outlinedIndicator = outlined;
			// Find succeeds because the zones made just above are active.
			mission.destination = GameObject.Find("Airport1SafeLandingZone");
			mission.settings = settings;
		}
	}

	// Gives each empty GUITexture field of the script an object of the field's name; returns them all.
	static List<GUITexture> Fill(MonoBehaviour script)
	{
		var textures = new List<GUITexture>();
		foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(GUITexture)))
		{
			// Fields that are already set are kept, not replaced.
			if (field.GetValue(script) == null)
				field.SetValue(script, Texture(field.Name));
			textures.Add((GUITexture) field.GetValue(script));
		}
		return textures;
	}

	static GUITexture Texture(string name)
	{
		return new GameObject(name).AddComponent<GUITexture>();
	}
}
