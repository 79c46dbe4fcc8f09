/*
 * Holds the nested data types the ad code shares: enums for language and screen position, a
 * settings class for each ad format, and small Property holders that pair a prefab GameObject with
 * the manager component on its runtime copy. AdsManager keeps one AdsWWWInfo and one
 * AdsDeviceInfo, plus arrays or single instances of the Property holders. During Awake it
 * instantiates each prefab and stores the copy's component in the hidden gc field. The outer
 * MonoBehaviour declares no members of its own. Constructor values are only defaults for new
 * instances, and serialized inspector values replace them on load.
 */
using UnityEngine;

public class AdsDataClass : MonoBehaviour
{
	/////　共通設定
	public class AdsDeviceInfo{
		public int iWDensity;
		public int iHDensity;
		public float fWDIP;
		public float fHDIP;
		/// <summary>
		/// Stays at 1 unless the screen is wider than 320 dp. For example, a 360 dp wide screen
		/// gives 360 / 320 = 1.125.
		/// </summary>
		public float fRatioCalc;
		/// <summary>
		/// Defaults to English, which is also what setDeviceInfo picks for any system language it
		/// does not map.
		/// </summary>
		public enumLanguage enumLanguage;
		/// <summary>
		/// Screen diagonal in inches, set only on the Android path from pixel counts divided by the
		/// x and y dpi.
		/// </summary>
		public double dInch;
		public AdsDeviceInfo(){
			iWDensity = 0;
			iHDensity = 0;
			fWDIP = 0f;
			fHDIP = 0f;
			fRatioCalc = 1f;
			enumLanguage = enumLanguage.English;
			dInch = 0;
		}
	}

	[System.Serializable]
	public enum enumLanguage{
		Japanese,
		English,
		Chinese,
		Chinese_Simplified,
		Chinese_Traditional,
		Korean,
		French,
		German,
		Italian,
		Spanish,
		Unknown
	}

	[System.Serializable]
	public class AdsWWWInfo{
		public bool bUseWWW;
		public bool bModeDev;
		public float fTimeOut;
		/// <summary>
		/// Awake extends this string in place. The default already ends in a slash, so the suffix
		/// forms its own path segment.
		/// </summary>
		public string URL;
		[HideInInspector] public string Ver_Android;
		[HideInInspector] public string Ver_iOS;
		/// <summary>
		/// Null until AdsManager.Awake copies Ver_Android into it; Setting is filled the same way
		/// from Setting_Android.
		/// </summary>
		[HideInInspector] public string Ver;
		[HideInInspector] public string Setting_Android;
		[HideInInspector] public string Setting_iOS;
		[HideInInspector] public string Setting;
		public AdsWWWInfo(){
			bUseWWW = false;
			bModeDev = false;
			fTimeOut = 30f;
			URL = "http://ads-config.example/app-dev/AdsWWW/v1.0/~~/";
			Ver_Android = "Android_Ver.txt";
			Ver_iOS = "iOS_Ver.txt";
			Ver = null;
			Setting_Android = "Android_Setting.xml";
			Setting_iOS = "iOS_Setting.xml";
			Setting = null;
		}
	}
	
	/////　バナー
	[System.Serializable]
	public class AdsPropertyBanner{
		public GameObject goAdsBanner;
		[HideInInspector] public AdsManagerBanner gcAdsBanner;
		public AdsPropertyBanner(){
			goAdsBanner = null;
			gcAdsBanner = null;
		}
	}

	[System.Serializable]
	public enum enumAdsPosH{
		BOTTOM,
		TOP,
	}

	[System.Serializable]
	public class AdsDataBanner{
		[HideInInspector] public int iNumber;
		public int iPinchNum;
		public float fSwitchTime;
		public int iRateNend;
		public int iRateZucks;
		[HideInInspector] public int iDispNumNend;
		[HideInInspector] public int iDispNumZucks;
		public enumAdsPosH E_AdsPosH;
		public int iMarginBottom;
		public int iMarginTop;
		[HideInInspector] public bool bUseNend;
		[HideInInspector] public bool bUseZucks;
		
		[HideInInspector] public string strNowAdn;
		[HideInInspector] public string strPrevAdn;

		public GameObject goNend;
		public NendUnityPlugin.AD.NendAdBanner gcNend;
		public string NendApiKey_Android;
		public int NendSpotId_Android;
		public string NendApiKey_iOS;
		public int NendSpotId_iOS;
		[HideInInspector] public string NendApiKey;
		[HideInInspector] public int NendSpotId;

		public GameObject goZucks;
		public ZucksAdStartShowRelativeBanner gcZucks;
		public string ZucksMediaID_Android;
		public string ZucksMediaID_iOS;
		[HideInInspector] public string ZucksMediaID;

	 	public AdsDataBanner(){
	 		iNumber = 0;
			iPinchNum = 0;
	 		// The default switch time is 20 here and 10 for icons, and the default position is
	 		// BOTTOM here and TOP for icons.
	 		fSwitchTime = 20f;
			iRateNend = 0;
			iRateZucks = 0;
			iDispNumNend = 0;
			iDispNumZucks = 0;
	 		E_AdsPosH = enumAdsPosH.BOTTOM;
	 		iMarginBottom = 0;
	 		iMarginTop = 0;
	 		bUseNend = false;
	 		bUseZucks = false;
 			strNowAdn = null;
 			strPrevAdn = null;
 			goNend = null;
			gcNend = null;
 			NendApiKey_Android = null;
 			NendSpotId_Android = 0;
 			NendApiKey_iOS = null;
 			NendSpotId_iOS = 0;
 			NendApiKey = null;
 			NendSpotId = 0;
 			goZucks = null;
			gcZucks = null;
 			ZucksMediaID_Android = null;
 			ZucksMediaID_iOS = null;
 			ZucksMediaID = null;
	 	}
	}

	/////　アイコン
	[System.Serializable]
	public class AdsPropertyIcon{
		public GameObject goAdsIcon;
		[HideInInspector] public AdsManagerIcon gcAdsIcon;
		public AdsPropertyIcon(){
			goAdsIcon = null;
			gcAdsIcon = null;
		}
	}

	[System.Serializable]
	public enum enumAdsPosW{
		CENTER,
		LEFT,
		RIGHT,
	}

	[System.Serializable]
	public class AdsDataIcon{
		/// <summary>
		/// AdsManager.Awake writes the slot's 0-based array index here on the prefab's component
		/// before cloning, so the copy carries it. Callers of ctrlShowIcon use the 1-based form of
		/// the same index, so slot 0 is target 1.
		/// </summary>
		[HideInInspector] public int iNumber;
		public float fSwitchTime;
		public int iPinchNum;
		public int iRateNend;
		[HideInInspector] public int iDispNumNend;
		public enumAdsPosH E_AdsPosH;
		public enumAdsPosW E_AdsPosW;
		public int iIconNum;
		public int iIconSize;
		public int iMarginBottom;
		public int iMarginTop;
		public int iMarginLeft;
		public int iMarginRight;
		[HideInInspector] public bool bUseNend;
		
		[HideInInspector] public string strNowAdn;
		[HideInInspector] public string strPrevAdn;

		public GameObject goNend;
		public NendUnityPlugin.AD.NendAdIcon gcNend;
		public string NendApiKey_Android;
		public int NendSpotId_Android;
		public string NendApiKey_iOS;
		public int NendSpotId_iOS;
		[HideInInspector] public string NendApiKey;
		[HideInInspector] public int NendSpotId;

	 	public AdsDataIcon(){
	 		iNumber = 0;
	 		fSwitchTime = 10f;
			iPinchNum = 0;
 			iRateNend = 1;
			iDispNumNend = 0;
	 		E_AdsPosH = enumAdsPosH.TOP;
	 		E_AdsPosW = enumAdsPosW.CENTER;
	 		iIconNum = 0;
	 		iIconSize = 50;
	 		iMarginBottom = 0;
	 		iMarginTop = 0;
	 		iMarginLeft = 0;
	 		iMarginRight = 0;
	 		bUseNend = false;
 			strNowAdn = null;
 			strPrevAdn = null;
 			goNend = null;
			gcNend = null;
 			NendApiKey_Android = null;
 			NendSpotId_Android = 0;
 			NendApiKey_iOS = null;
 			NendSpotId_iOS = 0;
 			NendApiKey = null;
 			NendSpotId = 0;
	 	}
	}

	/////　インタ
	[System.Serializable]
	public class AdsPropertyInters{
		public GameObject goAdsInters;
		[HideInInspector] public AdsManagerInters gcAdsInters;
		public AdsPropertyInters(){
			goAdsInters = null;
			gcAdsInters = null;
		}
	}

	[System.Serializable]
	public class AdsDataInters{
		public int iFrequency;
		[HideInInspector] public int iCountFrequency;
		public float fInterval;
		public int iRateNend;
		public int iRateZucks;
		[HideInInspector] public int iDispNumNend;
		[HideInInspector] public int iDispNumZucks;
		[HideInInspector] public bool bOnDisp;
		[HideInInspector] public bool bUseNend;
		[HideInInspector] public bool bUseZucks;
		public GameObject goNend;
		public NendUnityPlugin.AD.NendAdInterstitial gcNend;
		public string NendApiKey_Android;
		public string NendSpotId_Android;
		public string NendApiKey_iOS;
		public string NendSpotId_iOS;
		[HideInInspector] public string NendApiKey;
		[HideInInspector] public string NendSpotId;
		public GameObject goZucks;
		public ZucksAdStartShowInterstitial gcZucks;
		public string ZucksMediaID_Android;
		public string ZucksMediaID_iOS;
		[HideInInspector] public string ZucksMediaID;

	 	public AdsDataInters(){
	 		iFrequency = 1;
	 		iCountFrequency = 0;
	 		fInterval = 1.4f;
			iRateNend = 1;
			iRateZucks = 0;
			iDispNumNend = 0;
			iDispNumZucks = 0;
	 		bOnDisp = false;
	 		bUseNend = false;
	 		bUseZucks = false;
	 		goNend = null;
	 		gcNend = null;
	 		NendApiKey_Android = null;
	 		NendSpotId_Android = null;
	 		NendApiKey_iOS = null;
	 		NendSpotId_iOS = null;
	 		NendApiKey = null;
	 		NendSpotId = null;
	 		ZucksMediaID_Android = null;
	 		ZucksMediaID_iOS = null;
	 		ZucksMediaID = null;
	 	}
	}

	/////　＋W
	[System.Serializable]
	public class AdsPropertyWall{
		public GameObject goAdsWall;
		[HideInInspector] public AdsManagerWall gcAdsWall;
		public AdsPropertyWall(){
			goAdsWall = null;
			gcAdsWall = null;
		}
	}

	[System.Serializable]
	public class AdsDataWall{
		public string APApiKey;
		public AdsDataWall(){
			APApiKey = null;
		}
	}

	/////　ビジョン
	[System.Serializable]
	public class AdsPropertyVideo{
		public GameObject goAdsVideo;
		[HideInInspector] public AdsManagerVideo gcAdsVideo;
		public AdsPropertyVideo(){
			goAdsVideo = null;
			gcAdsVideo = null;
		}
	}

	[System.Serializable]
	public class AdsDataVideo{
		public VideoReward C_VideoReward;
		public int iRateUnity;
		public int iRateAP;
		[HideInInspector] public bool bUseUnity;
		[HideInInspector] public bool bUseAP;
		[HideInInspector] public int iDispNumUnity;
		[HideInInspector] public int iDispNumAP;
		public int iAPInitTryMaxNum;
		public float fAPInitWaitTime;
		public string UnityAdsGameId_Android;
		public string UnityAdsGameId_iOS;
		[HideInInspector] public string UnityAdsGameId;
		public string APAppKey_Android;
		public string APTriggerKey_Android;
		public string APSecretKey_Android;
		public string APAppKey_iOS;
		public string APTriggerKey_iOS;
		public string APSecretKey_iOS;

	 	public AdsDataVideo(){
	 		C_VideoReward = null;
	 		iRateUnity = 0;
	 		iRateAP = 0;
	 		bUseUnity = false;
	 		bUseAP = false;
	 		iDispNumUnity = 0;
	 		iDispNumAP = 0;
	 		iAPInitTryMaxNum = 6;
	 		fAPInitWaitTime = 0.5f;
	 		UnityAdsGameId_Android = null;
	 		UnityAdsGameId_iOS = null;
	 		UnityAdsGameId = null;
	 		APAppKey_Android = null;
	 		APTriggerKey_Android = null;
	 		APSecretKey_Android = null;
	 		APAppKey_iOS = null;
	 		APTriggerKey_iOS = null;
	 		APSecretKey_iOS = null;
	 	}
	}
}
