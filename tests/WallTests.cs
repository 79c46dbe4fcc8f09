/*
 * Checks the AP offer wall: the UUID is sent within the first frame after start, and the wall
 * shows with its app key, either directly or through the debug commands.
 */
using Xunit;

public class WallTests
{
	const string strShown = "[AP] offer wall shown for app key ap-wall-key";

	[Fact]
	public void WallShowsWithItsKeyAfterTheUuidWasSentAtStart()
	{
		AdsManager gcAds = Host.Start();
		Assert.True(gcAds.bIsAPWallUnRead);
		Host.Run(0.1f);
		Assert.Equal(1, Host.Count("[AP] UUID sent"));

		gcAds.ctrlShowWall();
		Assert.Equal(1, Host.Count(strShown));
	}

	[Fact]
	public void WallDebugCommandsShowTheWall()
	{
		AdsManager gcAds = Host.Start();
		gcAds.testCtrlWall(new string[0]);
		Assert.Equal(1, Host.Count(strShown));
		// The Nend wall command adds no show, while the AP command shows the wall a second time.
		gcAds.testWallAdn(new[] { "Nend" });
		Assert.Equal(1, Host.Count(strShown));
		gcAds.testWallAdn(new[] { "AP" });
		Assert.Equal(2, Host.Count(strShown));
	}
}
