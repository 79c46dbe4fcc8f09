/*
 * Checks AdsManager start-up: cloning the banner prefab into its slot, keeping a single instance
 * across scene loads, and reading language and screen metrics into C_AdsDeviceInfo. All test
 * classes share the static engine state, log and PlayerPrefs, so the assembly attribute runs the
 * tests one at a time.
 */
using System.IO;
using NendUnityPlugin.AD;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartupTests
{
	[Fact]
	public void AwakeClonesTheBannerSlotAndItsNendBannerShows()
	{
		// Builds a minimal scene by hand in a fixed folder instead of calling Host.Start.
		EngineHost.Reset(Path.Combine(Path.GetTempPath(), "AdsTests", "startup"));
		GameObject goNend = EngineHost.NewPrefab("NendAdBanner");
		goNend.AddComponent<NendAdBanner>();
		GameObject goBanner = EngineHost.NewPrefab("AdsBanner");
		AdsManagerBanner gcPrefab = goBanner.AddComponent<AdsManagerBanner>();
		// The Nend banner uses key "key" and spot 7, with Nend rate 1.
		gcPrefab.C_AdsDataBanner.goNend = goNend;
		gcPrefab.C_AdsDataBanner.iRateNend = 1;
		gcPrefab.C_AdsDataBanner.NendApiKey_Android = "key";
		gcPrefab.C_AdsDataBanner.NendSpotId_Android = 7;
		AdsManager gcAds = null;
		EngineHost.LoadScene(() => {
			gcAds = new GameObject("AdsManager").AddComponent<AdsManager>();
			gcAds.iBannerNumInspector = 1;
			gcAds.CArr_AdsBanner = new[] { new AdsDataClass.AdsPropertyBanner { goAdsBanner = goBanner } };
		});

		AdsManagerBanner gcSlot = gcAds.CArr_AdsBanner[0].gcAdsBanner;
		// The slot holds a clone rather than the prefab's component, and the clone's object is the
		// AdsBanner found in the scene.
		Assert.NotSame(gcPrefab, gcSlot);
		Assert.Same(GameObject.Find("AdsBanner"), gcSlot.gameObject);
		gcAds.ctrlShowBanner(1, true);
		Assert.Contains(EngineHost.C_Log, strLine => strLine.StartsWith("[Nend] show banner SP spot 7 key key"));
	}

	[Fact]
	public void StartUpKeepsOneInstanceReadsTheDeviceAndStartsTheAds()
	{
		AdsManager gcAds = Host.Start();
		// Loading a scene with a second AdsManager leaves the first one as instance and removes
		// the second object.
		EngineHost.LoadScene(() => new GameObject("SecondAdsManager").AddComponent<AdsManager>());
		Assert.Same(gcAds, AdsManager.instance);
		Assert.Null(GameObject.Find("SecondAdsManager"));

		AdsDataClass.AdsDeviceInfo info = gcAds.C_AdsDeviceInfo;
		// Default screen values: Japanese, 360 by 640 dp, DIP ratio 3, calculation ratio 1.125 and
		// about 5 inches, checked to one decimal.
		Assert.Equal(AdsDataClass.enumLanguage.Japanese, info.enumLanguage);
		Assert.Equal(360, info.iWDensity);
		Assert.Equal(640, info.iHDensity);
		Assert.Equal(3f, info.fWDIP);
		Assert.Equal(1.125f, info.fRatioCalc);
		Assert.Equal(5.0, info.dInch, 1);
		foreach (string strName in new[] { "AdsBanner1", "AdsBanner2", "AdsIcon", "AdsInters", "AdsWall", "AdsVideo", "NendAdInterstitial", "ZucksAdInters" })
		{
			Assert.NotNull(GameObject.Find(strName));
		}
		Assert.True(gcAds.CArr_AdsIcon[0].gcAdsIcon.C_AdsDataIcon.bUseNend);
	}

	[Fact]
	public void DeviceInfoFallsBackToEnglishAndRoundsToDp()
	{
		AdsManager gcAds = Host.Start(null, gc => {
			// An unknown language is expected to fall back to English.
			Application.systemLanguage = SystemLanguage.Unknown;
			Screen.width = 639;
			Screen.height = 1081;
			// At density 2, the 639 and 1081 pixel sides give 319.5 and 540.5, and the expected
			// 320 and 541 are those values rounded up; the ratio becomes 1.
			EngineHost.fDensity = 2f;
		});
		AdsDataClass.AdsDeviceInfo info = gcAds.C_AdsDeviceInfo;
		Assert.Equal(AdsDataClass.enumLanguage.English, info.enumLanguage);
		Assert.Equal(320, info.iWDensity);
		Assert.Equal(541, info.iHDensity);
		Assert.Equal(1f, info.fRatioCalc);
	}
}
