/*
 * Checks the icon row: showing, refreshing and hiding it, the gravity given to the Nend icon view,
 * and how the icon count and margins are fitted to the screen. The local Start hands the
 * AdsManagerIcon data of the AdsIcon prefab to a setup callback.
 */
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using UnityEngine;
using Xunit;

public class IconTests
{
	static AdsDataClass.AdsDataIcon Icon(AdsManager gcAds)
	{
		return gcAds.CArr_AdsIcon[0].gcAdsIcon.C_AdsDataIcon;
	}

	static AdsManager Start(System.Action<AdsDataClass.AdsDataIcon> setUp)
	{
		return Host.Start(null, gc => setUp(gc.CArr_AdsIcon[0].goAdsIcon.GetComponent<AdsManagerIcon>().C_AdsDataIcon));
	}

	[Fact]
	public void IconsShowRotateAndHide()
	{
		AdsManager gcAds = Host.Start();
		gcAds.ctrlShowIcon(1, true);
		Assert.Equal(1, Host.Count("[Nend] show 4 icons spot 2001"));
		Host.Run(10f);
		// A second show line within 10 seconds means the row refreshed once.
		Assert.Equal(2, Host.Count("[Nend] show 4 icons"));

		gcAds.ctrlShowIcon(1, false);
		Host.Run(20f);
		Assert.Equal(2, Host.Count("[Nend] show 4 icons"));
		// After hiding, 20 seconds add no show line, and two hide lines are expected in total.
		Assert.Equal(2, Host.Count("[Nend] hide 4 icons"));
	}

	[Fact]
	public void GravityFollowsTheRowPosition()
	{
		AdsManager gcAds = Host.Start();
		// The default row is TOP and centred horizontally.
		Assert.Equal(new[] { Gravity.TOP, Gravity.CENTER_HORIZONTAL }, Icon(gcAds).gcNend.gravity);

		gcAds = Start(data => data.E_AdsPosH = AdsDataClass.enumAdsPosH.BOTTOM);
		Assert.Equal(Gravity.BOTTOM, Icon(gcAds).gcNend.gravity[0]);
	}

	[Fact]
	public void LayoutKeepsTheCountInRangeAndCentresLongRows()
	{
		// Counts outside the range fall to 1 (7 and 0), 6 is kept, and 6 on a 1050 pixel wide
		// screen drops to 5.
		Assert.Equal(1, Icon(Start(data => data.iIconNum = 7)).iIconNum);
		Assert.Equal(1, Icon(Start(data => data.iIconNum = 0)).iIconNum);
		Assert.Equal(6, Icon(Start(data => data.iIconNum = 6)).iIconNum);
		Assert.Equal(5, Icon(Start(data => { data.iIconNum = 6; Screen.width = 1050; })).iIconNum);

		// A LEFT row with the default count is expected to turn into CENTER with no row margin,
		// while the second icon's own left margin is 24.
		AdsDataClass.AdsDataIcon dataIcon = Icon(Start(data => { data.E_AdsPosW = AdsDataClass.enumAdsPosW.LEFT; data.iMarginLeft = 30; }));
		Assert.Equal(AdsDataClass.enumAdsPosW.CENTER, dataIcon.E_AdsPosW);
		Assert.Equal(0, dataIcon.gcNend.margin.left);
		Assert.Equal(24, dataIcon.gcNend.icon[1].margin.left);

		dataIcon = Icon(Start(data => { data.iIconNum = 3; data.E_AdsPosW = AdsDataClass.enumAdsPosW.LEFT; data.iMarginLeft = 30; }));
		// With three icons LEFT holds: the left margin is 12.4 * 1.125 = 13.95, checked to three
		// decimals, and the second gravity is LEFT.
		Assert.Equal(12.4f * 1.125f, dataIcon.gcNend.margin.left, 3);
		Assert.Equal(Gravity.LEFT, dataIcon.gcNend.gravity[1]);
	}
}
