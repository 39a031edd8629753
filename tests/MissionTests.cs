/*
 * Checks the mission arrow: which landing zone the tutorial targets for a given
 * Game.destinationAirport, which of the two arrow textures is enabled on a phone or tablet screen,
 * and how the arrow turns as the aircraft moves. Z reads an arrow's angle so the rotation checks
 * can compare plain degrees.
 */
using UnityEngine;
using Xunit;

public class MissionTests : Play
{
	/// <summary>
	/// C# % keeps the sign of the dividend, so the add-and-mod-again step maps any angle into 0 to
	/// 360, e.g. -90 gives 270.
	/// </summary>
	static float Z(string arrow)
	{
		return (Find<Transform>(arrow).localRotation.eulerAngles.z % 360 + 360) % 360;
	}

	[Fact]
	public void DestinationIsPickedByNumberAndKeptAtZero()
	{
		Example.Run("tap buttonTutorial");
		// With Game.destinationAirport at 0, the tutorial targets Airport1.
		Assert.Equal("Airport1SafeLandingZone", Find<MissionScript>("arrowOutlined").destination.name);
		Game.destinationAirport = 3;
		Example.Run("load Tutorial");
		Assert.Equal("Airport3SafeLandingZone", Find<MissionScript>("arrowOutlined").destination.name);
	}

	[Fact]
	public void ShownArrowPointsAtTheDestinationAsTheAircraftMoves()
	{
		Example.Run("load Tutorial");
		Assert.True(Find<UITexture>("arrowOutlined").enabled);
		Assert.False(Find<UITexture>("arrowPlain").enabled);
		Assert.Equal(180, Z("arrowOutlined"), 3);
		// Moving to (-1000, 0, 1000) turns the outlined arrow from 180 to 90 degrees, while the
		// hidden plain arrow stays at 0.
		Example.Run("move Aircraft -1000 0 1000");
		Assert.Equal(90, Z("arrowOutlined"), 3);
		Assert.Equal(0, Z("arrowPlain"));
	}

	[Fact]
	public void TabletShowsThePlainArrow()
	{
		// This screen shows the plain arrow, and the move mirrored to +1000 on x gives 270
		// degrees.
		Example.Start(2048, 1536, 264);
		Example.Run("load Tutorial");
		Assert.True(Find<UITexture>("arrowPlain").enabled);
		Assert.False(Find<UITexture>("arrowOutlined").enabled);
		Example.Run("move Aircraft 1000 0 1000");
		Assert.Equal(270, Z("arrowPlain"), 3);
	}
}
