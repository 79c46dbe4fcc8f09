/*
 * Checks the sample Zucks components: banners show once they start and hide when destroyed, and
 * the interstitial's status queue is drained by per-frame polling.
 */
using UnityEngine;
using Xunit;

public class ZucksSampleTests
{
	[Fact]
	public void SampleBannersShowOnStartAndHideWhenDestroyed()
	{
		Host.Start();
		GameObject goBanner = new GameObject("Banner");
		goBanner.AddComponent<ZucksAdStartShowBanner>().MediaId = "sample";
		GameObject goRelative = new GameObject("RelativeBanner");
		goRelative.AddComponent<ZucksAdStartShowRelativeBanner>().MediaId = "relative";
		// Two frames let both new objects start. The relative banner logs the screen point (0.25,
		// 0.5).
		Host.Run(0.2f);
		Assert.Equal(1, Host.Count("[Zucks] banner show media sample"));
		Assert.Equal(1, Host.Count("[Zucks] banner show at screen (0.25, 0.5) media relative"));

		Object.Destroy(goBanner);
		Object.Destroy(goRelative);
		// Destroy is expected to log each hide at once, without another frame.
		Assert.Equal(1, Host.Count("[Zucks] banner hide media sample"));
		Assert.Equal(1, Host.Count("[Zucks] banner hide media relative"));
	}

	[Fact]
	public void SampleInterstitialPollsItsStatusEachFrame()
	{
		AdsManager gcAds = Host.Start();
		ZucksAdStartShowInterstitial gcInters = gcAds.C_AdsInters.gcAdsInters.C_AdsDataInters.gcZucks;
		// ShowInterstitial queues START and FINISH, and after two frames the component's polling
		// is expected to have taken both, so a further call returns -1.
		gcInters.ShowInterstitial("ZucksAdInters", null, null);
		Host.Run(0.2f);
		Assert.Equal(-1, gcInters.InterstitialCallback());
	}
}
