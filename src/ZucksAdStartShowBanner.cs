/*
 * Shows the banner when the object starts and hides it on destroy.
 */
using UnityEngine;

public class ZucksAdStartShowBanner : ZucksAdNetworkBanner
{
	void Start()
	{
		// バナー表示を開始します。
		Show();
	}
	
	void OnDestroy()
	{
		// バナーを非表示にします。
		Hide();
	}
}
