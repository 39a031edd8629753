using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void OptionsLoadsTheOptionsScreen()
	{
		Example.Run("tap buttonOptions");
		Assert.NotNull(GameObject.Find("MenuOptions"));
		Assert.True(Shown("buttonDone"));
	}
}
