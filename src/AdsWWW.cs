/*
 * Loads ad settings as a JSON array and copies their rates and timings into the banner,
 * interstitial and video slots held by AdsManager.instance. A small version number fetched from
 * the server is compared with one stored in PlayerPrefs. When the server version is not newer, or
 * cannot be fetched, a copy cached in the temporary cache folder is read. Otherwise, or when that
 * read fails, the file is downloaded, cached and its version stored. Each request waits through
 * the shared timeout helper, and each path that finishes without an exception ends by calling
 * AdAwake.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// WWW用データ
/// </summary>
public class WWWAdsData
{
	/// <summary>
	/// LitJson fills these fields by matching JSON keys to field names, so renaming a field stops
	/// its value loading; which fields matter depends on adType.
	/// </summary>
	public string adType;
	public int number;
	public double switchTime;
	public int rateNend;
	public int rateZucks;
	public int rateUnity;
	public int rateAP;
    public int frequency;
    public double interval;
}

public class AdsWWW : MonoBehaviour
{
	public bool bDebugLog = false;
	///////////////////////////////////////
	// Timeout
	///////////////////////////////////////
	IEnumerator ResponceCheckForTimeOutWWW(WWW www, float fTimeOut)
	{
		// Time.time is scaled game time, so the timeout counts game seconds and stretches when
		// Time.timeScale is lowered.
		float fRequestTime = Time.time;
		while(!www.isDone)
		{
			// Stops waiting once fTimeOut seconds pass even if the request is unfinished, so
			// callers check isDone as well as error before they read text.
			if(Time.time - fRequestTime < fTimeOut) yield return null;
			else break;
		}
		yield return null;
	}

	///////////////////////////////////////
	// 接続開始
	///////////////////////////////////////
	public void WWWConnectStart()
	{
		if(bDebugLog) Debug.Log("WWWConnectStart");
		// The coroutine is started by its string name, so renaming scWWWConnectStart breaks this
		// call only at run time.
		StartCoroutine("scWWWConnectStart");
	}


	///////////////////////////////////////
	// WWW接続処理
	///////////////////////////////////////
	static Dictionary<string, int> cp = null;
	
	IEnumerator scWWWConnectStart()
	{
		string strAdsParse = null;
		List<WWWAdsData> adsList = new List<WWWAdsData>();
		
		if(bDebugLog) Debug.Log("Ver ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);
		// The version request starts here and runs while the stored version is read below.
		WWW wwwVer = new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);
		int iFileVer = 0;
		// Dev and public modes keep separate stored versions, so switching bModeDev never reuses
		// the other mode's version.
		if(AdsManager.instance.C_AdsWWWInfo.bModeDev)
		{
			iFileVer = PlayerPrefs.GetInt("AdsVer_AndroidDev", 0);
		}
		else
		{
			iFileVer = PlayerPrefs.GetInt("AdsVer_AndroidPub", 0);
		}
		
		if(bDebugLog) Debug.Log("iFileVer => " + iFileVer);
		
		// The server's version, or the stored one when the version request fails.
		int iServerVer = iFileVer;
		bool bChkLocal = false;
		bool bFileLoad = false;

		// ローカルファイルとの比較
		yield return StartCoroutine(ResponceCheckForTimeOutWWW(wwwVer, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
		
		if(!wwwVer.isDone || wwwVer.error != null)
		{
			if(bDebugLog) Debug.Log("Ver Connect Failded");

			// 0 is the PlayerPrefs default, meaning no version has been stored, so no cached file
			// is looked for and AdAwake runs with the slots unchanged.
			if(iFileVer == 0)
			{
				AdsManager.instance.AdAwake();
				yield break;						
			}
			bChkLocal = true;
		}
		else
		{
			if(bDebugLog) Debug.Log("Ver Connect Success");

			// int.Parse throws on a body that is not a plain integer, which ends the coroutine
			// before AdAwake is reached.
			iServerVer = int.Parse(wwwVer.text);
			// For example, stored 3 and server 3 reads the cache, while server 4 forces a
			// download.
			if(iServerVer <= iFileVer)
			{
				if(bDebugLog) Debug.Log("Local Success Start");
				bChkLocal = true;
			}
		}
		
		WWW www;
		if(bChkLocal)
		{
			if(bDebugLog) Debug.Log("Local FilePath => file://" + Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);
			www = new WWW("file://" + Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);
			yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
			
			if(!www.isDone || www.error != null)
			{
				if(bDebugLog) Debug.Log("Local Connect Failed");
				bFileLoad = false;
			}
			else
			{
				if(bDebugLog) Debug.Log("Local Connect Success");
				bFileLoad = true;
				strAdsParse = www.text;
				if(bDebugLog) Debug.Log(strAdsParse);
			}
		}
		
		// Also reached when the versions matched but the cached file is missing or unreadable, so
		// a lost cache is downloaded again.
		if(!bFileLoad)
		{
			if(bDebugLog) Debug.Log("Json ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);
			www = new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);
			yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
			if(!www.isDone || www.error != null)
			{
				if(bDebugLog) Debug.Log("Json Connect Failed");
				AdsManager.instance.AdAwake();
				yield break;						
			}
			if(bDebugLog) Debug.Log("Json Connect Success");
			
			// The file is named after the last URL segment; with Setting "ads.json" it is saved as
			// ads.json, the same path the cache read uses.
			File.WriteAllBytes(Application.temporaryCachePath + "/" + Path.GetFileName(www.url), www.bytes);

			strAdsParse = www.text;
			if(bDebugLog) Debug.Log(strAdsParse);
			if(AdsManager.instance.C_AdsWWWInfo.bModeDev)
			{
				// The version is stored only after the file is written, so a failed write leaves
				// the old version in place. If the version request failed, the stored version is
				// kept.
				PlayerPrefs.SetInt("AdsVer_AndroidDev", iServerVer);
			}
			else
			{
				PlayerPrefs.SetInt("AdsVer_AndroidPub", iServerVer);
			}
			PlayerPrefs.Save();
		}
		
		// The text must be a JSON array of objects; malformed JSON makes JsonMapper throw and
		// skips AdAwake.
		WWWAdsData[] json_data = JsonMapper.ToObject<WWWAdsData[]>(strAdsParse);
		adsList.AddRange( json_data );

		int iNum = 0;
		// Entries with an unknown adType are ignored, and a later entry of the same type
		// overwrites an earlier one.
		for(int i = 0; i < adsList.Count; i++)
		{
			WWWAdsData C_adsData = adsList[i];
			switch(C_adsData.adType)
			{
			case "banner":
				iNum = (int)C_adsData.number;
				// number is 1-based; for example number 2 writes CArr_AdsBanner[1]. Numbers above
				// the slot count and empty slots are skipped, but 0 or a negative number gives an
				// index out of range.
				if(iNum <= AdsManager.instance.CArr_AdsBanner.Length && AdsManager.instance.CArr_AdsBanner[iNum-1].gcAdsBanner != null)
				{
					// switchTime and interval are parsed as doubles and narrowed to float for the
					// ad data.
					AdsManager.instance.CArr_AdsBanner[iNum-1].gcAdsBanner.C_AdsDataBanner.fSwitchTime = (float)C_adsData.switchTime;
					
					AdsManager.instance.CArr_AdsBanner[iNum-1].gcAdsBanner.C_AdsDataBanner.iRateNend = C_adsData.rateNend;
					AdsManager.instance.CArr_AdsBanner[iNum-1].gcAdsBanner.C_AdsDataBanner.iRateZucks = C_adsData.rateZucks;
				}
				break;
			
			case "inters":
                // There is a single interstitial slot, so each "inters" entry overwrites the
                // previous one.
                AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency = C_adsData.frequency;
                AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.fInterval = (float)C_adsData.interval;
				
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateNend = C_adsData.rateNend;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateZucks = C_adsData.rateZucks;
				break;
			
			case "video":
				AdsManager.instance.C_AdsVideo.gcAdsVideo.C_AdsDataVideo.iRateUnity = C_adsData.rateUnity;			
				AdsManager.instance.C_AdsVideo.gcAdsVideo.C_AdsDataVideo.iRateAP = C_adsData.rateAP;		
				break;
			}
		}	
		// Called only after all entries are applied, so ad startup sees the loaded rates.
		AdsManager.instance.AdAwake();
	}
	
}
