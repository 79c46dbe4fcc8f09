/*
 * Keeps the interstitial alive across scene loads, checks the interstitial callback value on every
 * GUI event, and hides the interstitial when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowInterstitial : ZucksAdNetworkInterstitial
{
	private int callback_value;
	
	private void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
	void OnGUI()
	{
		// Interstitialコールバックが呼ばれたら実行します。
		callback_value = InterstitialCallback();
		// Negative values are skipped; otherwise the value is compared with the START, FINISH and
		// ERROR statuses.
		if(0 <= callback_value)
		{
			switch(callback_value)
			{
			case (int)ZucksAdStatus.START:
				// インタースティシャル開始。
				break;
			case (int)ZucksAdStatus.FINISH:
				// インタースティシャル終了。
				break;
			case (int)ZucksAdStatus.ERROR:
				// エラー。
				break;
			}
		}
	}
	
	void OnDestroy()
	{
		// インタースティシャルを非表示にします。
		HideInterstitial();
	}
	
}
