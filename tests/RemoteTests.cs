using System.IO;
using UnityEngine;
using Xunit;

public class RemoteTests
{
	[Fact]
	public void DownloadedSettingsReachBannerIntersAndVideoAndAreCached()
	{
		AdsManager gcAds = Host.Start(Host.strServerUrl);
		Host.Run(0.5f);

		// The server file is expected to set a 30 second switch, Nend rate 2, frequency 2,
		// interval 0.5, Zucks rate 2 and Unity Ads off.
		AdsDataClass.AdsDataBanner dataBanner = gcAds.CArr_AdsBanner[1].gcAdsBanner.C_AdsDataBanner;
		Assert.Equal(30f, dataBanner.fSwitchTime);
		Assert.Equal(2, dataBanner.iRateNend);
		AdsDataClass.AdsDataInters dataInters = gcAds.C_AdsInters.gcAdsInters.C_AdsDataInters;
		Assert.Equal(2, dataInters.iFrequency);
		Assert.Equal(0.5f, dataInters.fInterval);
		Assert.Equal(2, dataInters.iRateZucks);
		Assert.False(gcAds.C_AdsVideo.gcAdsVideo.C_AdsDataVideo.bUseUnity);
		Assert.Equal(1, Host.Count("[Nend] interstitial load"));
		// The stored version becomes 2, and the settings are written to the cache file.
		Assert.Equal(2, PlayerPrefs.GetInt("AdsVer_AndroidPub", 0));
		Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "Android_Setting.xml")));
	}

	[Fact]
	public void CachedSettingsAreReadWhileTheStoredVersionIsCurrent()
	{
		// Before start, stores version 2 and a cache holding only a banner entry with switch time
		// 40.
		AdsManager gcAds = Host.Start(Host.strServerUrl, gc => {
			PlayerPrefs.SetInt("AdsVer_AndroidPub", 2);
			File.WriteAllText(Path.Combine(Application.temporaryCachePath, "Android_Setting.xml"), "[{\"adType\": \"banner\", \"number\": 1, \"switchTime\": 40}]");
		});
		Host.Run(0.5f);
		Assert.Equal(40f, gcAds.CArr_AdsBanner[0].gcAdsBanner.C_AdsDataBanner.fSwitchTime);
		// The cache's 40 wins over the server's 30, and frequency keeps the scene's 3 because the
		// cache has no interstitial entry.
		Assert.Equal(3, gcAds.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency);
	}

	[Fact]
	public void WithoutTheVersionFileOrACacheTheSettingsAreDownloadedAndTheStoredVersionKept()
	{
		// A folder that has Pub/Android_Setting.xml copied from the server folder but no version
		// file; it serves as the server URL.
		string strFolder = Path.Combine(Path.GetTempPath(), "AdsTests", "NoVersion");
		Directory.CreateDirectory(Path.Combine(strFolder, "Pub"));
		File.Copy(new System.Uri(Host.strServerUrl + "Pub/Android_Setting.xml").LocalPath, Path.Combine(strFolder, "Pub", "Android_Setting.xml"), true);
		// Stored version 1, and no cache file exists.
		AdsManager gcAds = Host.Start(new System.Uri(strFolder + "/").AbsoluteUri, gc => PlayerPrefs.SetInt("AdsVer_AndroidPub", 1));
		Host.Run(1f);
		Assert.Equal(2, gcAds.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency);
		Assert.Equal(1, Host.Count("[Nend] interstitial load"));
		// The settings are downloaded anyway (frequency 2), while the stored version stays 1.
		Assert.Equal(1, PlayerPrefs.GetInt("AdsVer_AndroidPub", 0));
	}

	[Fact]
	public void WithoutServerOrStoredVersionTheAdsStartWithTheSceneValuesAndReplayRequests()
	{
		// A URL pointing to no folder, so the load fails.
		AdsManager gcAds = Host.Start("file:///nonexistent/");
		gcAds.ctrlShowBanner(1, true);
		gcAds.ctrlShowIcon(1, true);
		// Requests made before any settings arrive show nothing yet.
		Assert.Equal(0, Host.Count("[Nend] show"));

		Host.Run(0.5f);
		Assert.Equal(20f, gcAds.CArr_AdsBanner[0].gcAdsBanner.C_AdsDataBanner.fSwitchTime);
		Assert.Equal(3, gcAds.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency);
		Assert.Equal(1, Host.Count("[Nend] show banner SP spot 1001"));
		Assert.Equal(1, Host.Count("[Nend] show 4 icons"));
		// The scene values apply (switch 20, frequency 3), and the earlier banner and icon
		// requests are replayed. Spot 1002 never shows, since its slot was not requested.
		Assert.Equal(0, Host.Count("[Nend] show banner SP spot 1002"));
	}
}
