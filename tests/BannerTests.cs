/*
 * Drives banner slots through AdsManager and checks the outcome in two ways: by counting the log
 * lines that the Nend and Zucks banner classes write, and by reading each slot's banner data.
 * Host.Start builds a fresh scene for every test, and Host.Run advances simulated time so that
 * switch timers can fire.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BannerTests
{
	/// <summary>
	/// Indexes CArr_AdsBanner from zero, while ctrlShowBanner takes a slot number.
	/// </summary>
	static AdsDataClass.AdsDataBanner Banner(AdsManager gcAds, int iSlot)
	{
		return gcAds.CArr_AdsBanner[iSlot].gcAdsBanner.C_AdsDataBanner;
	}

	[Fact]
	public void BannersShowRotateAndHide()
	{
		AdsManager gcAds = Host.Start();
		gcAds.ctrlShowBanner(2, true);
		Assert.Equal(1, Host.Count("[Nend] show banner SP spot 1002"));
		// Just over 20 seconds passes, so the slot is expected to have switched once to Zucks,
		// shown at the relative point (0.25, 0.5) with the slot's size and positions.
		Host.Run(20.1f);
		// one hide from AdAwake's replay of the slot's hidden state, one from the switch
		Assert.Equal(2, Host.Count("[Nend] hide banner SP spot 1002"));
		Assert.Equal(1, Host.Count("[Zucks] banner show at screen (0.25, 0.5) media zucks-media-2 320x50, position TOP CENTER_HORIZONTAL"));

		// Hiding logs one Zucks hide, and the following 40 seconds must add no show line from
		// either network.
		gcAds.ctrlShowBanner(2, false);
		Assert.Equal(1, Host.Count("[Zucks] banner hide media zucks-media-2"));
		Host.Run(40f);
		Assert.Equal(1, Host.Count("[Nend] show banner"));
		Assert.Equal(1, Host.Count("[Zucks] banner show"));
	}

	[Fact]
	public void EachNetworkGetsItsShareOfACycleStartingWithNend()
	{
		AdsManager gcAds = Host.Start();
		AdsDataClass.AdsDataBanner dataBanner = Banner(gcAds, 0);
		List<string> C_Picks = new List<string>();
		gcAds.ctrlShowBanner(1, true);
		C_Picks.Add(dataBanner.strNowAdn);
		// Samples the chosen network once at the start and after each of three 20 second steps,
		// giving four picks: Nend first, three Nend in all and exactly one Zucks.
		for (int i = 0; i < 3; i++)
		{
			Host.Run(20f);
			C_Picks.Add(dataBanner.strNowAdn);
		}
		Assert.Equal("Nend", C_Picks[0]);
		Assert.Equal(3, C_Picks.FindAll(strAdn => strAdn == "Nend").Count);
		Assert.Single(C_Picks.FindAll(strAdn => strAdn == "Zucks"));

		// Runs one more frame before the baseline count of show lines is taken.
		Host.Run(0.1f);
		int iShown = Host.Count("[Nend] show banner") + Host.Count("[Zucks] banner show");
		gcAds.ctrlShowBanner(1, false);
		gcAds.ctrlShowBanner(1, true);
		Host.Run(0.1f);
		// Hiding and then showing the slot again must add exactly one show line, whichever network
		// is current.
		Assert.Equal(iShown + 1, Host.Count("[Nend] show banner") + Host.Count("[Zucks] banner show"));
	}

	[Fact]
	public void EmptySlotsAreSkippedAndEverySlotOfTheArrayTakesRequestsAndSettings()
	{
		// Empties the first slot by setting the inspector count to 0 and clearing its prefab, so
		// only the later slots can serve requests.
		AdsManager gcAds = Host.Start(Host.strServerUrl, gc => {
			gc.iBannerNumInspector = 0;
			gc.CArr_AdsBanner[0].goAdsBanner = null;
		});
		gcAds.ctrlShowBanner(1, true);
		gcAds.ctrlShowBanner(2, true);
		Host.Run(0.5f);
		// The server's 30 second switch time still reaches index 1, even though index 0 has no
		// banner.
		Assert.Equal(30f, Banner(gcAds, 1).fSwitchTime);
		Assert.Equal(1, Host.Count("[Nend] show banner SP spot 1002"));
		Assert.Equal(1, Host.Count("[Nend] interstitial load"));
		gcAds.ctrlShowBanner(1, true);
		// Repeating the request for the emptied slot adds no show line, so the Nend show count
		// stays at the one from slot 2.
		Assert.Equal(1, Host.Count("[Nend] show banner"));
	}

	[Fact]
	public void OnlyTheMarginBeyondThePinchIsScaled()
	{
		AdsManager gcAds = Host.Start();
		// Expects 50 + 70 * 1.125 = 128.75, where the first 50 is kept and only the 70 beyond it
		// is scaled by the 1.125 ratio. The result is the same for both networks.
		Assert.Equal(50 + 70 * 1.125f, Banner(gcAds, 0).gcNend.margin.bottom);
		Assert.Equal(50 + 70 * 1.125f, Banner(gcAds, 0).gcZucks.margin.bottom);
		Assert.Equal(0, Banner(gcAds, 1).gcNend.margin.top);
		Assert.Equal(50 + 10 * 1.125f, gcAds.CArr_AdsIcon[0].gcAdsIcon.C_AdsDataIcon.gcNend.margin.top);

		// On a 960 pixel wide screen, 120 is 50 + 70 with nothing scaled.
		gcAds = Host.Start(null, gc => Screen.width = 960);
		Assert.Equal(120, Banner(gcAds, 0).gcNend.margin.bottom);
	}
}
