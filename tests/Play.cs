using UnityEngine;
using Xunit;

// The engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example anew on a 1280x720 phone in the main menu, with nothing saved.
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		StoreKit.purchasedProducts.Clear();
		StoreKit.nextRestoreError = null;
		Game.destinationAirport = 0;
		Example.Start(1280, 720, 320);
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static void AssertRect(string name, float x, float y, float width, float height)
	{
		var inset = Find<GUITexture>(name).pixelInset;
		Assert.Equal(new[] { x, y, width, height }, new[] { inset.x, inset.y, inset.width, inset.height }, (a, b) => System.Math.Abs(a - b) < .01f);
	}

	protected static bool Shown(string name)
	{
		var texture = GameObject.Find(name) ? Find<GUITexture>(name) : null;
		return texture && texture.enabled;
	}
}
