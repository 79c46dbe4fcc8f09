using UnityEngine;
using Xunit;

public class IntersTests
{
	const string strShown = "[Nend] interstitial show";
	const string strZucksShown = "[Zucks] interstitial show";

	static int Shown()
	{
		return Host.Count(strShown) + Host.Count(strZucksShown);
	}

	[Fact]
	public void TheThirdRequestShowsOneAfterTheIntervalWait()
	{
		AdsManager gcAds = Host.Start();
		gcAds.ctrlShowInters();
		gcAds.ctrlShowInters();
		EngineHost.Run(5f, Host.fFrame);
		Assert.Equal(0, Shown());

		gcAds.ctrlShowInters();
		EngineHost.Run(1.3f, Host.fFrame);
		Assert.Equal(0, Shown());
		EngineHost.Run(0.2f, Host.fFrame);
		Assert.Equal(1, Shown());
	}
}
