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
		EngineHost.Reset(Path.Combine(Path.GetTempPath(), "AdsTests", "startup"));
		GameObject goNend = EngineHost.NewPrefab("NendAdBanner");
		goNend.AddComponent<NendAdBanner>();
		GameObject goBanner = EngineHost.NewPrefab("AdsBanner");
		AdsManagerBanner gcPrefab = goBanner.AddComponent<AdsManagerBanner>();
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
		Assert.NotSame(gcPrefab, gcSlot);
		Assert.Same(GameObject.Find("AdsBanner"), gcSlot.gameObject);
		gcAds.ctrlShowBanner(1, true);
		Assert.Contains(EngineHost.C_Log, strLine => strLine.StartsWith("[Nend] show banner SP spot 7 key key"));
	}
}
