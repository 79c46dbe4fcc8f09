// Stand-in for the Zucks Ad Network Unity plug-in: the banner and interstitial base classes and their
// enums. It is not the plug-in: nothing is drawn or fetched, and each call logs what would be shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public enum BannerPosition
{
	TOP,
	BOTTOM,
	CENTER_HORIZONTAL
}

public enum ZucksAdStatus
{
	START,
	FINISH,
	ERROR
}

public class ZucksAdNetworkBanner : MonoBehaviour
{
	[Serializable]
	public class Margin
	{
		public float left;
		public float top;
		public float right;
		public float bottom;
	}

	public string MediaId;
	public float Width;
	public float Height;
	public BannerPosition[] Position = new BannerPosition[0];
	public Margin margin = new Margin();

	public void Show()
	{
		Debug.Log("[Zucks] banner show " + Describe());
	}

	public void ShowRelative()
	{
		Debug.Log("[Zucks] banner show " + Describe());
	}

	public void ShowRelative(float x, float y, GameObject view)
	{
		Debug.Log(string.Format(CultureInfo.InvariantCulture, "[Zucks] banner show at screen ({0}, {1}) ", x, y) + Describe());
	}

	public void Hide()
	{
		Debug.Log("[Zucks] banner hide media " + MediaId);
	}

	string Describe()
	{
		return string.Format(CultureInfo.InvariantCulture, "media {0} {1}x{2}, position {3}, margin top {4} bottom {5}",
			MediaId, Width, Height, string.Join(" ", Position), margin.top, margin.bottom);
	}
}

// A shown interstitial queues START, then FINISH; InterstitialCallback hands each out once, then -1.
public class ZucksAdNetworkInterstitial : MonoBehaviour
{
	public string MediaId;

	Queue<int> C_Status = new Queue<int>();

	public void ShowInterstitial(string name, string callbackObject, string callbackMethod)
	{
		Debug.Log("[Zucks] interstitial show media " + MediaId + " on " + name);
		C_Status.Enqueue((int)ZucksAdStatus.START);
		C_Status.Enqueue((int)ZucksAdStatus.FINISH);
	}

	public int InterstitialCallback()
	{
		return C_Status.Count > 0 ? C_Status.Dequeue() : -1;
	}

	public void HideInterstitial()
	{
		Debug.Log("[Zucks] interstitial hide media " + MediaId);
	}
}
