/*
 * Checks reward videos from Unity Ads and AP. Each finished video adds one to
 * GameDataMng.iSuperFeverNum and logs "Super fever +1", and the fever button is replaced.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class VideoTests
{
	static int SuperFever()
	{
		// Reads the reward count from the GameManager object.
		return GameObject.Find("GameManager").GetComponent<GameDataMng>().iSuperFeverNum;
	}

	[Fact]
	public void FinishedVideosOfBothNetworksRewardTheGame()
	{
		AdsManager gcAds = Host.Start();
		FeverTimeManager gcFever = GameObject.Find("GameManager").GetComponent<FeverTimeManager>();
		GameObject goOldButton = gcFever.goSuperFeverBtn;
		gcAds.ctrlShowVideo();
		Host.Run(2f);
		gcAds.ctrlShowVideo();
		// Two requests 2 seconds apart are expected to give one Unity Ads finish and one AP play,
		// and both reward.
		Host.Run(2f);

		Assert.Equal(1, Host.Count("[UnityAds] video for game 1000001: Finished"));
		Assert.Equal(1, Host.Count("[AP] video creative-ap-trigger-key played"));
		Assert.Equal(2, SuperFever());
		Assert.Equal(2, Host.Count("Super fever +1"));
		// Afterwards no MoviePanel remains, the old button is expected to compare equal to null,
		// and a new SuperFeverBtn and a fever button exist.
		Assert.Null(GameObject.Find("MoviePanel"));
		Assert.True(goOldButton == null);
		Assert.NotNull(GameObject.Find("SuperFeverBtn"));
		Assert.NotNull(gcFever.goFeverBtn);
	}

	[Fact]
	public void ApVideoCallbacksReachTheRenamedCloneAndASecondPlayIsRefused()
	{
		AdsManager gcAds = Host.Start();
		gcAds.testCtrlVideo(new[] { "AP" });
		// A second AP command is expected to be refused: one play and one reward.
		gcAds.testCtrlVideo(new[] { "AP" });
		Host.Run(2f);
		Assert.Equal(1, Host.Count("[AP] video"));
		Assert.Equal(1, SuperFever());
	}

	[Fact]
	public void AnApPlayWhoseTriggerNeverLoadsIsGivenUpAndTheNextPlays()
	{
		// Clears the AP trigger key before start, so the first play cannot load.
		AdsManager gcAds = Host.Start(null, gc => gc.C_AdsVideo.goAdsVideo.GetComponent<AdsManagerVideo>().C_AdsDataVideo.APTriggerKey_Android = null);
		gcAds.testCtrlVideo(new[] { "AP" });
		Host.Run(5f);
		Assert.Equal(0, Host.Count("[AP] video"));

		gcAds.C_AdsVideo.gcAdsVideo.C_AdsDataVideo.APTriggerKey_Android = "ap-trigger-key";
		// Setting the key later must not revive the abandoned play; only a new command plays and
		// rewards.
		Host.Run(2f);
		Assert.Equal(0, Host.Count("[AP] video"));
		gcAds.testCtrlVideo(new[] { "AP" });
		Host.Run(2f);
		Assert.Equal(1, Host.Count("[AP] video"));
		Assert.Equal(1, SuperFever());
	}

	[Fact]
	public void OnlyAFinishedUnityAdsVideoRewards()
	{
		AdsManager gcAds = Host.Start();
		try
		{
			// resultOfShow is static and shared, so finally restores Finished for later tests.
			// Skipped and Failed results must give no reward.
			Advertisement.resultOfShow = ShowResult.Skipped;
			gcAds.testCtrlVideo(new[] { "UnityAds" });
			Advertisement.resultOfShow = ShowResult.Failed;
			gcAds.testCtrlVideo(new[] { "UnityAds" });
			Assert.Equal(0, SuperFever());
		}
		finally
		{
			Advertisement.resultOfShow = ShowResult.Finished;
		}
		gcAds.testCtrlVideo(new[] { "UnityAds" });
		Assert.Equal(1, SuperFever());
	}
}
