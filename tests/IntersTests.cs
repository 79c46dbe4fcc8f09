/*
 * Checks when interstitials appear: how many requests are needed, the wait before the show, and
 * Escape and Home handling depending on whether a Zucks media ID is set.
 */
using UnityEngine;
using Xunit;

public class IntersTests
{
	static int Shown()
	{
		return Host.Count("[Nend] interstitial show") + Host.Count("[Zucks] interstitial show");
	}

	[Fact]
	public void TheThirdRequestShowsOneAfterTheIntervalWait()
	{
		AdsManager gcAds = Host.Start();
		gcAds.ctrlShowInters();
		gcAds.ctrlShowInters();
		Host.Run(5f);
		// Two requests show nothing, even after 5 seconds.
		Assert.Equal(0, Shown());

		gcAds.ctrlShowInters();
		Host.Run(1.3f);
		Assert.Equal(0, Shown());
		Host.Run(0.2f);
		// The third request shows only between 1.3 and 1.5 seconds later.
		Assert.Equal(1, Shown());
	}

	[Fact]
	public void EscapeWithZucksOffAsksNendAndLaterRequestsStillShow()
	{
		// Clears the Zucks Android media ID before start, so Zucks is off.
		AdsManager gcAds = Host.Start(null, gc => gc.C_AdsInters.goAdsInters.GetComponent<AdsManagerInters>().C_AdsDataInters.ZucksMediaID_Android = null);
		EngineHost.C_KeysHeld.Add(KeyCode.Escape);
		// Holds Escape for exactly one frame, then releases it.
		EngineHost.Frame(Host.fFrame);
		EngineHost.C_KeysHeld.Clear();
		Host.Run(0.1f);
		Assert.Equal(1, Host.Count("[Nend] interstitial show"));

		gcAds.ctrlShowInters(false, 0f);
		Host.Run(2f);
		EngineHost.C_KeysHeld.Add(KeyCode.Home);
		Host.Run(0.2f);
		// An explicit request and a held Home key add two more Nend shows, three in all.
		Assert.Equal(3, Host.Count("[Nend] interstitial show"));
	}

	[Fact]
	public void EscapeWithZucksOnShowsZucksAtOnce()
	{
		Host.Start();
		EngineHost.C_KeysHeld.Add(KeyCode.Escape);
		Host.Run(0.2f);
		Assert.Equal(1, Host.Count("[Zucks] interstitial show"));
	}
}
