/*
 * Acts as the single, scene-persistent entry point for showing ads. Awake keeps the first instance
 * and destroys any later one, reads device metrics and language, and instantiates the configured
 * banner, icon, interstitial, wall and video prefabs, keeping each copy's manager component. It
 * then either starts every manager at once through AdAwake or first hands off to the AdsWWW
 * component. Banner and icon show or hide requests made before AdAwake has run are recorded in the
 * bAwakeLastShow arrays and replayed once it has; interstitial requests made in that window are
 * dropped. Callers address banner and icon slots with 1-based numbers.
 */
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;
using NendUnityPlugin.AD;
using System;

public class AdsManager : MonoBehaviour
{
	/////　共　通	inspector
	public bool bOnGui;
	/// <summary>
	/// Optional prefab instantiated once in Awake; no reference to the copy is kept.
	/// </summary>
	public GameObject goFelloPush;
	private GameObject goTmp;

	/////　共　通	変数
	////　共通
	public AdsDataClass.AdsWWWInfo C_AdsWWWInfo = new AdsDataClass.AdsWWWInfo();
	[HideInInspector] public AdsDataClass.AdsDeviceInfo C_AdsDeviceInfo = new AdsDataClass.AdsDeviceInfo();
	////　バナー
	private bool bAdAwake;
	public int iBannerNumInspector;
	[HideInInspector] public bool[] bAwakeLastShowBanner = new bool[0];
	public AdsDataClass.AdsPropertyBanner[] CArr_AdsBanner = new AdsDataClass.AdsPropertyBanner[0];
	////　アイコン
	public int iIconNumInspector;
	[HideInInspector] public bool[] bAwakeLastShowIcon = new bool[0];
	public AdsDataClass.AdsPropertyIcon[] CArr_AdsIcon = new AdsDataClass.AdsPropertyIcon[0];
	////　インタ
	public AdsDataClass.AdsPropertyInters C_AdsInters = new AdsDataClass.AdsPropertyInters();
	////　＋w
	[HideInInspector] public bool bIsAPWallUnRead;
	public AdsDataClass.AdsPropertyWall C_AdsWall = new AdsDataClass.AdsPropertyWall();
	////　ビジョン
	[HideInInspector] public bool bIsPendingMode;
	public AdsDataClass.AdsPropertyVideo C_AdsVideo = new AdsDataClass.AdsPropertyVideo();

	/////　その他　test
	private Rect recOnGui;
	private static Dictionary<string, int> cj;
	
	/////　ここから共　通
	////　共通
	//////　onguiとか
	void OnGUI() {
		// Draws an empty text field at recOnGui only while bOnGui is set in the inspector.
		if (bOnGui) {
			GUI.TextField(recOnGui, string.Empty);
		}
	}

	private static AdsManager AdsManagerInstance = null;

	/// <summary>
	/// Returns the first AdsManager to run Awake, or null before that.
	/// </summary>
	public static AdsManager instance {
		get {
			return AdsManagerInstance;
		}
	}

	/////　ここからメソッド
	void  Awake(){
		// A second AdsManager, for example one in a scene that is loaded again, destroys its own
		// GameObject and returns before instantiating anything, so only one set of ad objects
		// exists.
		if(AdsManagerInstance != null) {
			Destroy(this.gameObject);
			return;
		}
	
		AdsManagerInstance = this;
		DontDestroyOnLoad(this.gameObject);

		// These arrays are sized from CArr_AdsBanner and CArr_AdsIcon, so every slot that
		// ctrlShowBanner and ctrlShowIcon accept has an entry for AdAwake to replay.
		bAwakeLastShowBanner = new bool[CArr_AdsBanner.Length];
		bAwakeLastShowIcon = new bool[CArr_AdsIcon.Length];

		if(goFelloPush != null) {
			goTmp = Instantiate(goFelloPush) as GameObject;
		}

		// Always takes the Android branch, which reads DisplayMetrics through AndroidJavaObject;
		// the language is mapped first.
		setDeviceInfo("Android");

		for(int i = 0; i < this.CArr_AdsBanner.Length; i++){
			if(this.CArr_AdsBanner[i].goAdsBanner != null){
				// The prefab's component is fetched first and then replaced by the clone's, so
				// later calls act on the live copy. The name is copied back so the clone lacks
				// Unity's "(Clone)" suffix.
				this.CArr_AdsBanner[i].gcAdsBanner = this.CArr_AdsBanner[i].goAdsBanner.GetComponent<AdsManagerBanner>();

				goTmp = Instantiate(this.CArr_AdsBanner[i].goAdsBanner) as GameObject;
				goTmp.name = this.CArr_AdsBanner[i].goAdsBanner.name;
				this.CArr_AdsBanner[i].gcAdsBanner = goTmp.GetComponent<AdsManagerBanner>();
			}
		}

		for(int i = 0; i < this.CArr_AdsIcon.Length; i++){
			if(this.CArr_AdsIcon[i].goAdsIcon != null){
				this.CArr_AdsIcon[i].gcAdsIcon = this.CArr_AdsIcon[i].goAdsIcon.GetComponent<AdsManagerIcon>();
				// The index is written before Instantiate so the clone's AdsManagerIcon inherits
				// it.
				this.CArr_AdsIcon[i].gcAdsIcon.C_AdsDataIcon.iNumber = i;

				goTmp = Instantiate(this.CArr_AdsIcon[i].goAdsIcon) as GameObject;
				goTmp.name = this.CArr_AdsIcon[i].goAdsIcon.name;
				this.CArr_AdsIcon[i].gcAdsIcon = goTmp.GetComponent<AdsManagerIcon>();
			}
		}
		
		if(C_AdsInters.goAdsInters != null){
			goTmp = Instantiate(C_AdsInters.goAdsInters) as GameObject;
			goTmp.name = C_AdsInters.goAdsInters.name;

			C_AdsInters.gcAdsInters = goTmp.GetComponent<AdsManagerInters>();
		}

		if(C_AdsWall.goAdsWall != null){
			goTmp = Instantiate(C_AdsWall.goAdsWall) as GameObject;
			goTmp.name = C_AdsWall.goAdsWall.name;

			C_AdsWall.gcAdsWall = goTmp.GetComponent<AdsManagerWall>();
			bIsAPWallUnRead = APUnityPlugin.IsFirstTimeInToday();
		}

		if(C_AdsVideo.goAdsVideo != null){
			goTmp = Instantiate(C_AdsVideo.goAdsVideo) as GameObject;
			goTmp.name = C_AdsVideo.goAdsVideo.name;

			C_AdsVideo.gcAdsVideo = goTmp.GetComponent<AdsManagerVideo>();
		}

		// Without WWW the managers start now. Otherwise URL becomes, for example, the base plus
		// "Pub/", the Android file names are chosen, and the AdsWWW component on this GameObject
		// is started; AdAwake is not called here.
		if(!C_AdsWWWInfo.bUseWWW){
			AdAwake();
		}else{
			if(C_AdsWWWInfo.bModeDev){
				C_AdsWWWInfo.URL += "Dev/";
			}else{
				C_AdsWWWInfo.URL += "Pub/";
			}
			C_AdsWWWInfo.Ver = C_AdsWWWInfo.Ver_Android;
			C_AdsWWWInfo.Setting = C_AdsWWWInfo.Setting_Android;
			gameObject.GetComponent<AdsWWW>().WWWConnectStart();		
		}
		// Drops the helper reference only; the instantiated objects stay in the scene.
		goTmp = null;
	}

	public void AdAwake(){
		for(int i = 0; i < this.CArr_AdsBanner.Length; i++){
			// A slot whose goAdsBanner was left empty keeps a null component and is skipped.
			if(this.CArr_AdsBanner[i].gcAdsBanner != null){
				this.CArr_AdsBanner[i].gcAdsBanner.AwakeBanner();
			}
		}

		for(int i = 0; i < this.CArr_AdsIcon.Length; i++){
			if(this.CArr_AdsIcon[i].gcAdsIcon != null){
				this.CArr_AdsIcon[i].gcAdsIcon.AwakeIcon();
			}
		}
		
		if(C_AdsInters.gcAdsInters != null){
			C_AdsInters.gcAdsInters.AwakeInters();
		}

		if(C_AdsVideo.gcAdsVideo != null){
			C_AdsVideo.gcAdsVideo.AwakeVideo();
		}

		// The flag is set before the replay so that the ctrlShow calls below act instead of
		// recording again. The replay passes i + 1 because those methods take 1-based targets: a
		// true value in bAwakeLastShowBanner[0] becomes ctrlShowBanner(1, true), which calls
		// setDispersion on slot 0.
		bAdAwake = true;
		for (int i = 0; i < bAwakeLastShowBanner.Length; i++) {
			ctrlShowBanner (i + 1, bAwakeLastShowBanner [i]);
		}
		for (int i = 0; i < bAwakeLastShowIcon.Length; i++) {
			ctrlShowIcon (i + 1, bAwakeLastShowIcon [i]);
		}
	}

	//////　バナー
	public void ctrlShowBanner(int iTarget, bool bShow){
		// iTarget is 1-based and must be at least 1, because only the upper bound is checked. With
		// three slots, a target of 4 returns here.
		if(CArr_AdsBanner.Length < iTarget) return;

		if (bAdAwake) {
			if (CArr_AdsBanner [iTarget - 1].gcAdsBanner == null) return;
			if (bShow) {
				CArr_AdsBanner [iTarget - 1].gcAdsBanner.setDispersion ();
			} else {
				CArr_AdsBanner [iTarget - 1].gcAdsBanner.setHide ();
			}
		} else {
			// Before AdAwake only the last request for each slot is kept, and AdAwake replays it.
			bAwakeLastShowBanner [iTarget - 1] = bShow;
		}
	}

//////　アイコン
	public void ctrlShowIcon(int iTarget, bool bShow){
		// Same 1-based rule and upper-bound check as ctrlShowBanner.
		if(CArr_AdsIcon.Length < iTarget) return;

		if (bAdAwake) {
			if (CArr_AdsIcon [iTarget - 1].gcAdsIcon == null) return;
			if (bShow) {
				CArr_AdsIcon [iTarget - 1].gcAdsIcon.setDispersion ();
			} else {
				CArr_AdsIcon [iTarget - 1].gcAdsIcon.setHide ();
			}
		} else {
			bAwakeLastShowIcon [iTarget - 1] = bShow;
		}
	}

//////　インタ
	/////　頻度制御
	public void ctrlShowInters(bool bFrequency = true, float fInterval = 9999f){
		// Unlike the banner and icon calls, a request made before AdAwake is not queued; it is
		// ignored.
		if(bAdAwake && C_AdsInters.gcAdsInters != null){
			C_AdsInters.gcAdsInters.setDispersion(bFrequency, fInterval);
		}
	}

//////　＋w
	public void ctrlShowWall(){
		// Requires C_AdsWall.goAdsWall to be set in the inspector, since gcAdsWall is only
		// assigned in Awake when it is; there is no awake check.
		C_AdsWall.gcAdsWall.setShow();
	}

//////　ビジョン
	public void ctrlShowVideo(){
		// Requires C_AdsVideo.goAdsVideo to be set; there is neither a null check nor a bAdAwake
		// check here.
		C_AdsVideo.gcAdsVideo.setDispersion();
	}

////　□機器関連
	private void setDeviceInfo(string strPF = null){
	     switch (Application.systemLanguage)
	     {
	         case SystemLanguage.Japanese:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Japanese;
	         break;
	         case SystemLanguage.English:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.English;
	         break;
	         case SystemLanguage.Chinese:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Chinese;
	         break;
	         case SystemLanguage.Korean:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Korean;
	         break;
	         case SystemLanguage.French:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.French;
	         break;
	         case SystemLanguage.German:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.German;
	         break;
	         case SystemLanguage.Italian:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Italian;
	         break;
	         case SystemLanguage.Spanish:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.Spanish;
	         break;
	         default:
				C_AdsDeviceInfo.enumLanguage = AdsDataClass.enumLanguage.English;
	         break;
	     }
		// Any other value, including null, leaves only the language set. The comparison with
		// "iphone" is case-sensitive.
		if(strPF == "Android"){
			// 画面サイズ（dp）
			C_AdsDeviceInfo.iWDensity = getDensitySizePub(Screen.width);
			C_AdsDeviceInfo.iHDensity = getDensitySizePub(Screen.height);
			// DIP
			C_AdsDeviceInfo.fWDIP = getDIP(Screen.width);
			C_AdsDeviceInfo.fHDIP = getDIP(Screen.height);
			// For example, 1080 px at density 3.0 gives 360 dp, so fRatioCalc becomes 1.125. At
			// 320 dp or less it keeps the constructor's 1.
			if (320 < C_AdsDeviceInfo.iWDensity) {
				C_AdsDeviceInfo.fRatioCalc = C_AdsDeviceInfo.iWDensity / 320f;
			}

			// デバイスの画面のインチ数を取得.
			C_AdsDeviceInfo.dInch = getInch();
		}else if (strPF == "iphone"){
			// iPhone系！！
			int wWidth = Screen.width;
			int wHeight = Screen.height;
			// Swaps the values so that wWidth is the shorter side, which lets landscape
			// resolutions match the portrait cases below.
			if (wWidth > wHeight) {
				int wTmp = wWidth;
				wWidth = wHeight;
				wHeight = wTmp;
			}
			if (wWidth == 320 && wHeight == 480) {
				// 3GS、4、4S
				C_AdsDeviceInfo.iWDensity = 320;
				C_AdsDeviceInfo.iHDensity = 480;
				C_AdsDeviceInfo.fRatioCalc = (C_AdsDeviceInfo.iWDensity) / 320f;
			} else if (wWidth == 640 && wHeight == 960) {
				// 3GS、4、4S
				C_AdsDeviceInfo.iWDensity = 320;
				C_AdsDeviceInfo.iHDensity = 480;
				C_AdsDeviceInfo.fRatioCalc = (C_AdsDeviceInfo.iWDensity) / 320f;
			} else if (wWidth == 640 && wHeight == 1136) {
				// 5、5S、SE
				C_AdsDeviceInfo.iWDensity = 320;
				C_AdsDeviceInfo.iHDensity = 568;
				C_AdsDeviceInfo.fRatioCalc = (C_AdsDeviceInfo.iWDensity) / 320f;
			} else if (wWidth == 750 && wHeight == 1334) {
				// 6、6S、7、8
				C_AdsDeviceInfo.iWDensity = 375;
				C_AdsDeviceInfo.iHDensity = 667;
				// For example, 750×1334 maps to 375×667 points, giving a ratio of 375 / 320 =
				// 1.171875.
				C_AdsDeviceInfo.fRatioCalc = (C_AdsDeviceInfo.iWDensity) / 320f;
			} else if (wWidth == 1080 && wHeight == 1920) {
				// 6P、6SP、7P、8P
				C_AdsDeviceInfo.iWDensity = 414;
				C_AdsDeviceInfo.iHDensity = 736;
				C_AdsDeviceInfo.fRatioCalc = (C_AdsDeviceInfo.iWDensity) / 320f;
			} else {
				// Unrecognised resolutions fall back to 320×568 with a ratio of 1.
				C_AdsDeviceInfo.iWDensity = 320;
				C_AdsDeviceInfo.iHDensity = 568;
				C_AdsDeviceInfo.fRatioCalc = (C_AdsDeviceInfo.iWDensity) / 320f;
			}
		}
	}

	private static int getDensitySizePub(int size)
	{
		// 元になるデータを取得
		AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject manager = activity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = manager.Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics",metrics);

		float dpi = metrics.Get<float>("density");
		// Adding 0.5 before the int cast rounds positive values to the nearest dp. For example,
		// 1080 / 2.625 = 411.43 becomes 411.
		return (int)((size/dpi)+0.5f);
	}
	private static float getDIP(int size)
	{
		// 元になるデータを取得
		AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject manager = activity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = manager.Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics",metrics);

		float dpi = metrics.Get<float>("density");
		// Returns DisplayMetrics.density whatever size is passed, so fWDIP and fHDIP receive the
		// same factor.
		return dpi;
	}
	private static double getInch()
	{
		// 元になるデータを取得
		AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject manager = activity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = manager.Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics",metrics);

		float xdpi = metrics.Get<float>("xdpi");
		float ydpi = metrics.Get<float>("ydpi");
		int widthPixels = metrics.Get<int>("widthPixels");
		int heightPixels = metrics.Get<int>("heightPixels");

		// ピクセル数 / dpi を行うことで、インチ数を算出
		float x = (float)widthPixels / xdpi;
		float y = (float)heightPixels / ydpi;

		// Pythagorean diagonal. For example, 1080×1920 px at 480 dpi gives 2.25 and 4 inches, and
		// the square root of 21.0625 is about 4.59.
		double inch = System.Math.Sqrt((x*x)+(y*y));
		
		return inch;
	}

////　　□デバグ用関数
	public void testMoveScene(string[] strArrArg){
		// Loads the scene named "Extension" plus the first argument; ["2"] loads "Extension2".
		Application.LoadLevel("Extension" + strArrArg[0]);
	}

	public void testCtrlBanner(string[] strArr){
		bool bOn = false;
		// Any first argument other than "Show" hides the banner. The second argument is the
		// 1-based slot, and int.Parse throws on text that is not a number.
		if(strArr[0] == "Show") bOn = true;
		ctrlShowBanner(int.Parse(strArr[1]), bOn);
	}

	public void testCtrlIcon(string[] strArr){
		bool bOn = false;
		if(strArr[0] == "Show") bOn = true;
		ctrlShowIcon(int.Parse(strArr[1]), bOn);
	}

	public void testIntersFrequencyOn(){
		// Both interstitial test hooks pass the default 9999 interval and differ only in the
		// frequency flag.
		ctrlShowInters(true, 9999f);
	}

	public void testIntersFrequencyOff(){
		ctrlShowInters(false, 9999f);
	}
	
	public void testCtrlWall(string[] strArr){
		ctrlShowWall();
	}
	
	public void testWallAdn(string[] strArr){
		// Only "AP" is handled; other values do nothing.
		switch(strArr[0]){
			case "AP":
				C_AdsWall.gcAdsWall.setShow();
			break;
		}
	}

	public void testCtrlVideo(string[] strArr){
		// Unlike ctrlShowVideo, these calls do nothing until AdAwake has run.
		switch(strArr[0]){
			case "UnityAds":
				if(this.bAdAwake){
					C_AdsVideo.gcAdsVideo.showExecUnityAds();
				}
			break;
			case "AP":
				if(this.bAdAwake){
					C_AdsVideo.gcAdsVideo.APPlay();
				}
			break;
		}
	}
}
