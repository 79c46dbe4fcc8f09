/*
 * Exercises AdsManager's test command handlers and its scene move, checking the results through
 * log counts and through objects found in the scene.
 */
using UnityEngine;
using Xunit;

public class DebugTests
{
	[Fact]
	public void DebugCommandsDriveBannersIconsIntersAndVideo()
	{
		AdsManager gcAds = Host.Start();
		gcAds.testCtrlBanner(new[] { "Show", "1" });
		gcAds.testCtrlIcon(new[] { "Show", "1" });
		Assert.Equal(1, Host.Count("[Nend] show banner SP spot 1001"));
		Assert.Equal(1, Host.Count("[Nend] show 4 icons"));
		gcAds.testCtrlBanner(new[] { "Hide", "1" });
		gcAds.testCtrlIcon(new[] { "Hide", "1" });
		// After the Hide commands, 30 seconds must bring no further show line for either the
		// banner or the icons.
		Host.Run(30f);
		Assert.Equal(1, Host.Count("[Nend] show banner SP spot 1001"));
		Assert.Equal(1, Host.Count("[Nend] show 4 icons"));

		gcAds.testIntersFrequencyOff();
		Host.Run(2f);
		gcAds.testIntersFrequencyOn();
		gcAds.testIntersFrequencyOn();
		Host.Run(2f);
		// Frequency off, then on twice, with 2 second runs, must end in exactly one interstitial
		// shown by either network.
		Assert.Equal(1, Host.Count("[Nend] interstitial show") + Host.Count("[Zucks] interstitial show"));

		gcAds.testCtrlVideo(new[] { "UnityAds" });
		Assert.Equal(1, Host.Count("[UnityAds] video"));
	}

	[Fact]
	public void MoveSceneKeepsTheAdsAndTheGuiFieldDraws()
	{
		AdsManager gcAds = Host.Start();
		gcAds.testMoveScene(new[] { "2" });
		// The move loads Extension2 and removes GameManager, but the same AdsManager and its
		// AdsBanner1 object stay and still serve requests.
		Assert.Equal("Extension2", EngineHost.strLoadedLevel);
		Assert.Null(GameObject.Find("GameManager"));
		Assert.Same(gcAds, AdsManager.instance);
		Assert.NotNull(GameObject.Find("AdsBanner1"));
		gcAds.ctrlShowBanner(1, true);
		Assert.Equal(1, Host.Count("[Nend] show banner SP spot 1001"));

		Host.Run(0.1f);
		// No TextField is drawn until bOnGui is set.
		Assert.Equal(0, Host.Count("GUI.TextField"));
		gcAds.bOnGui = true;
		Host.Run(0.1f);
		Assert.Equal(1, Host.Count("GUI.TextField"));
	}
}
