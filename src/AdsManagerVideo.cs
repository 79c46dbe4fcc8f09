/*
 * Shows rewarded video ads from Unity Ads or the AP video plugin, and grants the reward through
 * C_AdsDataVideo.C_VideoReward when a video completes. AwakeVideo must run first: it copies the
 * Android game ID and initializes Unity Ads, or else sets bUseUnity false and zeroes its rate.
 * setDispersion makes a weighted choice between the two networks that cycles through their rates,
 * then calls showExecUnityAds or APPlay. The AP path is a chain of callbacks (init, delegate
 * preparation, trigger load and play), driven by the scAPPlay coroutine. That coroutine polls
 * flags set by the callbacks and gives up after a bounded number of waits.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

//***************************************************************************************************
// named : AdsManagerVideo
//                          Asset/_GameBase/Script/AdsManager.cs
//***************************************************************************************************

public class AdsManagerVideo : MonoBehaviour {

//***************************************************************************************************
// View & Cs 参照変数
	
	public AdsDataClass.AdsDataVideo	C_AdsDataVideo = new AdsDataClass.AdsDataVideo();
	private GameObject					goTmp;						// NCMB用


	/// <summary>
	/// Set from the GameObject's name in APPlay and passed to each AP plugin call as the object
	/// that receives its callbacks.
	/// </summary>
	private 			string 				ObjectName;
	
	/// <summary>
	/// True from APPlay until the play flow ends or gives up.
	/// </summary>
	private 			bool 				bIsAPExec;
	/// <summary>
	/// Set only by APPrepareAdSuccess, which runs after both init and delegate preparation have
	/// succeeded; scAPPlay polls this flag.
	/// </summary>
	private 			bool 				bAPIsInitSuccess;
	/// <summary>
	/// Set by APLoadTriggerSuccess; scAPPlay waits on it before requesting the play.
	/// </summary>
	private 			bool 				bAPIsLoadedTriggerSuccess;
	
	/// <summary>
	/// These three are filled from the trigger response; APCreativeId is passed into the play
	/// request in scAPPlay.
	/// </summary>
	private		string 				APImageUrl = string.Empty;
	private		string 				APCreativeId = string.Empty;
	private		string 				APTriggerKey = string.Empty;




	static private Dictionary<string,int> cn;

//***************************************************************************************************
// 同期メソッド
//***************************************************************************************************

	// ■ｍ■ Awake
	void	Awake(){
		// Keeps the manager and any running AP coroutine alive across scene loads.
		DontDestroyOnLoad(this);
	}


	// ■ｍ■ AwakeVideo
	public void	AwakeVideo(){
		// 「広告ID」の設定
		C_AdsDataVideo.UnityAdsGameId = C_AdsDataVideo.UnityAdsGameId_Android;

		UnityAdsInit();
	}

	// ■ｍ■ UnityAdsInit
	private void	UnityAdsInit(){
		// Unity Ads is used only when the platform supports it, its rate is positive and a game ID
		// is set. Otherwise the rate is zeroed so that setDispersion's weighted pick does not
		// choose it.
		if( Advertisement.isSupported && 0 < C_AdsDataVideo.iRateUnity && C_AdsDataVideo.UnityAdsGameId != null && C_AdsDataVideo.UnityAdsGameId != string.Empty ){
			C_AdsDataVideo.bUseUnity = true;
			Advertisement.allowPrecache = true;
			// The second argument turns test mode off.
			Advertisement.Initialize( C_AdsDataVideo.UnityAdsGameId, false );
		} else {
			C_AdsDataVideo.bUseUnity = false;
			C_AdsDataVideo.iRateUnity = 0;
		}
	}

	// ■ｍ■ showExecUnityAds
	public void showExecUnityAds() {
		// When Unity Ads is off or not ready, a log line is the only effect. No other network is
		// tried, and a display count already raised by setDispersion stays raised.
		if (C_AdsDataVideo.bUseUnity && Advertisement.isReady(null))
		{
			ShowOptions options = new ShowOptions();
			options.pause = true;
			options.resultCallback = result => {
				// The result is matched by its enum name. Only Finished grants the reward; Failed
				// and Skipped call empty handlers.
				switch (result.ToString())
				{
					// ● FailedUnityAds
					case "Failed":	FailedUnityAds();
									break;
					// ● SkippedUnityAds
					case "Skipped":	SkippedUnityAds();
									break;
					// ● FinishUnityAds
					case "Finished":FinishUnityAds();
									break;
				}
			};
			Advertisement.Show (null, options);
		} else {
			Debug.Log( "UnityAds Not Ready" );
		}
	}

	//失敗
	private void	FailedUnityAds(){
	}

	//スキップ
	private	void	SkippedUnityAds(){
	}

	//終了
	private	void	FinishUnityAds(){
		// Grants the reward; APVideoAdPlaySuccess is the other place that does this.
		C_AdsDataVideo.C_VideoReward.setVideoReward();
	}


// #########################################################################################
//	▼▼　ここから ---- AP関連 ---- ▼▼
// #########################################################################################

	// ●　APInit
	private void	APInit() {
		
		APUnityPluginSetting setting = new APUnityPluginSetting();
		setting.setParam(APUnityPluginSetting.AndroidVideoAdAppKey,		(System.Object)C_AdsDataVideo.APAppKey_Android);
		// The init result arrives through APInitVideoAdSuccess or APInitVideoAdFailure. Success
		// goes on to prepare the ad delegate, and only that step's success sets bAPIsInitSuccess.
		setting.setParam(APUnityPluginSetting.callbackInitVideoAdObject,(System.Object)ObjectName);
		APUnityPlugin.InitVideoAdd(setting,
		                           APInitVideoAdSuccess,
		                           APInitVideoAdFailure);
	}
	
	// ●　APInitVideoAdSuccess
	private void	APInitVideoAdSuccess() {
		
		APUnityPluginSetting param	= new APUnityPluginSetting();
		param.setParam(APUnityPluginSetting.callbackPrepareAdDelegateObject		,(System.Object)ObjectName);
		APUnityPlugin.PrepareAdDelegate(param,
		                                APPrepareAdSuccess,
		                                APPrepareAdFailure);
	}
	
	// ●　APInitVideoAdFailure
	private void	APInitVideoAdFailure(string error) {
	}
	
	// ●　APPrepareAdSuccess
	private void	APPrepareAdSuccess() {
		bAPIsInitSuccess	= true;
	}
	
	// ●　APPrepareAdFailure
	private void	APPrepareAdFailure(string error) {
		bAPIsInitSuccess	= false;
	}
	
	
	// ●　APLoadTrigger
	private void	APLoadTrigger() {
		APUnityPluginSetting	setting = new APUnityPluginSetting();
		setting.setParam(APUnityPluginSetting.AndroidVideoAdTriggerKey,(System.Object)C_AdsDataVideo.APTriggerKey_Android);
		setting.setParam(APUnityPluginSetting.callbackLoadTriggerObject	,(System.Object)ObjectName);
		
		APUnityPlugin.LoadTrigger(setting,
		                          APLoadTriggerSuccess,
		                          APLoadTriggerFailure);
	}
	
	// ●　APLoadTriggerSuccess
	private void	APLoadTriggerSuccess(string responseText) {
		bAPIsLoadedTriggerSuccess	= true;
		
		// Parses the trigger response into key/value pairs and keeps its URL, trigger key and
		// creative ID. The success flag is set before this parsing.
		Dictionary<string,string>	hashData= APUnityPlugin.parseObjectToDictionary(responseText);
		APImageUrl	= APUnityPlugin.getTriggerUrl(hashData);
		APTriggerKey= APUnityPlugin.getTriggerKey(hashData);
		APCreativeId= APUnityPlugin.getCreativeId(hashData);
	}
	
	// ●　APLoadTriggerFailure
	private void	APLoadTriggerFailure(string error) {
	}
	
	
	// ●　APPlay
	public void	APPlay() {
		// bIsAPExec blocks overlapping plays. The init and trigger timeouts and every terminal play
		// callback clear it.
		if( bIsAPExec ){
			return;
		}
		bIsAPExec			= true;
		// The GameObject name is passed to the AP plugin as the callback receiver. It is taken here,
		// after AdsManager has renamed the clone.
		ObjectName = this.name;
		bAPIsLoadedTriggerSuccess	= false;
		bAPIsInitSuccess	= false;
		StopCoroutine("scAPPlay");
		StartCoroutine("scAPPlay");
	}
	
	// ●　scAPPlay
	private IEnumerator	scAPPlay() {
		// Example with iAPInitTryMaxNum 5 and fAPInitWaitTime 1: init is requested once, then the
		// flag is checked around each of up to five 1-second waits, so the play is abandoned after
		// about five seconds without success.
		int		iRetryNum = 0;
		
		APInit();
		while( !bAPIsInitSuccess && iRetryNum < C_AdsDataVideo.iAPInitTryMaxNum ) {
			iRetryNum++;
			yield return new WaitForSeconds(C_AdsDataVideo.fAPInitWaitTime);
		}
		
		// On timeout all three flags are reset, so a later APPlay starts from a clean state.
		if( !bAPIsInitSuccess ) {
			bIsAPExec			= false;
			bAPIsInitSuccess	= false;
			bAPIsLoadedTriggerSuccess = false;
			yield break;
		}
		
		int		itest = 0;
		// The trigger is requested again every 0.5s until its success callback fires, at most
		// iAPInitTryMaxNum times as for init; then the play is given up.
		while( !bAPIsLoadedTriggerSuccess && itest < C_AdsDataVideo.iAPInitTryMaxNum ) {
			APLoadTrigger();
			itest++;
			yield return new WaitForSeconds(0.5f);
		}
		
		if( !bAPIsLoadedTriggerSuccess ) {
			bIsAPExec			= false;
			yield break;
		}
		
		// Rotation is unlocked before the video is requested.
		Screen.orientation				= ScreenOrientation.AutoRotation;
		APUnityPluginSetting	parameters	= new APUnityPluginSetting();
		// A generated user ID is sent together with the trigger key, the secret key and the
		// creative ID taken from the trigger response.
		String					strUserId	= APUnityPlugin.CreateRegisteredUserId(15);
		parameters.setParam(APUnityPluginSetting.AndroidVideoAdTriggerKey	,(System.Object)C_AdsDataVideo.APTriggerKey_Android);
		parameters.setParam(APUnityPluginSetting.AndroidVideoAdSecretKey	,(System.Object)C_AdsDataVideo.APSecretKey_Android);
		parameters.setParam(APUnityPluginSetting.AndroidVideoAdCreativeId	,(System.Object)APCreativeId);
		parameters.setParam(APUnityPluginSetting.AndroidVideoAdUserId		,(System.Object)strUserId);
		parameters.setParam(APUnityPluginSetting.callbackOnTriggerClickObject,(System.Object)ObjectName);
		parameters.setParam(APUnityPluginSetting.isReceiveEndcardEventNotification,(System.Object)true);
		
		// Of the four result callbacks, only APVideoAdPlaySuccess grants the reward.
		APUnityPlugin.OnTriggerClick(parameters,
		                             APVideoAdPlaySuccess,
		                             APVideoAdPlayFailure,
		                             APVideoAdEndcardClose,
		                             APVideoAdEndcardFailure);
	}

	// ●　APVideoAdPlaySuccess
	private void	APVideoAdPlaySuccess(string responseText) {
		bIsAPExec = false;
		C_AdsDataVideo.C_VideoReward.setVideoReward();
	}
	
	// ●　APVideoAdPlayFailure
	private void	APVideoAdPlayFailure(string error) {
		bIsAPExec = false;
	}
	
	// ●　APVideoAdEndcardClose
	private void	APVideoAdEndcardClose() {
		bIsAPExec = false;
	}
	
	// ●　APVideoAdEndcardFailure
	private void	APVideoAdEndcardFailure(string error) {
		bIsAPExec = false;
	}
	
// #########################################################################################
//	▲▲　ここまで ---- AP関連 ---- ▲▲
// #########################################################################################

	// ■ｍ■ setDispersion
	// 分散時に呼び出す
	public void	setDispersion(){
		
		// Example with iRateUnity 2, iRateAP 1 and no displays yet: iRand runs from 1 to 3, so 1
		// and 2 pick Unity and 3 picks AP. After three picks the remaining total reaches 0 and the
		// counts reset on the next call.
		int		iAllRate = C_AdsDataVideo.iRateUnity + C_AdsDataVideo.iRateAP;			// 全体の比率
		int		iNowAllNum = C_AdsDataVideo.iDispNumUnity + C_AdsDataVideo.iDispNumAP;	// 今までの表示回数の合計
		int		iRemainAllRate = iAllRate - iNowAllNum;									// 全体の残り回数
		
		if( iRemainAllRate <= 0 ){
			// リミットを全てクリアしてしまった時の処理 -- とりあえずはもう一度はじめからの比率に戻して考える ※ 出力はしません。一応でもしもの為。
			C_AdsDataVideo.iDispNumUnity = 0;
			C_AdsDataVideo.iDispNumAP = 0;
			iRemainAllRate = C_AdsDataVideo.iRateUnity + C_AdsDataVideo.iRateAP;
		}
		// If both rates are 0, Random.Range(1, 1) returns 1 and no branch condition holds. The
		// last branch then calls showExecUnityAds, which only logs because bUseUnity is false.
		int	iRand = UnityEngine.Random.Range( 1, iRemainAllRate+1 );			// 1～全体の残り回数までの乱数値を取得
		// Unity
		if( iRand <= (C_AdsDataVideo.iRateUnity - C_AdsDataVideo.iDispNumUnity) ){
			C_AdsDataVideo.iDispNumUnity += 1;
			showExecUnityAds();
		// AP
		} else if( iRand <= iRemainAllRate ){
			C_AdsDataVideo.iDispNumAP += 1;
			APPlay();
		// それ以外の時は Unity
		} else {
			// This fallback raises no display count.
			showExecUnityAds();
		}
	}
}
