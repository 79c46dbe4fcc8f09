/*
 * Picks and shows interstitial ads from two networks, NendUnityPlugin's NendAdInterstitial and
 * ZucksAdStartShowInterstitial, with their settings and counters kept in C_AdsDataInters.
 * AwakeInters must run first: it copies the Android IDs, instantiates each configured prefab and
 * sets bUseNend/bUseZucks, and it zeroes the rate of any network it cannot set up. setDispersion
 * applies the frequency count, makes a weighted random choice between the networks and passes it
 * to setShow. setShow's coroutine waits the interval and then shows the ad. bOnDisp marks an ad as
 * pending and blocks both the key handling in Update and further setDispersion calls until that
 * coroutine clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//***************************************************************************************************
// named : AdsManagerInters
// ﾊ_処理概要            : アドネットワーク処理
//                          Asset/_GameBase/Script/AdsManager.cs
//***************************************************************************************************

public class AdsManagerInters : MonoBehaviour {

//***************************************************************************************************
// View & Cs 参照変数

	public AdsDataClass.AdsDataInters		C_AdsDataInters = new AdsDataClass.AdsDataInters();
	/// <summary>
	/// Holds each prefab clone only until its component is fetched; every method that sets it puts
	/// it back to null.
	/// </summary>
	private GameObject						goTmp;						// NendSDK&NCMB用

	/// <summary>
	/// Set when a key press is handled and cleared two seconds later by scUpdateExec. Input.GetKey
	/// is true on every frame the key is held, so without this flag a held key would start a new ad
	/// on each frame.
	/// </summary>
	private bool							bUpdateExec;				// 一応、、2重起動させないためのフラグ


	static private Dictionary<string,int> cm;


//***************************************************************************************************
// 同期メソッド
//***************************************************************************************************

	// ■ｍ■ Awake
	void	Awake(){
		// Keeps the manager, its counters and its running coroutines alive across scene loads.
		DontDestroyOnLoad(this);
	}

	// ■ｍ■ Update
	void	Update (){
		// Keys are ignored while an ad is pending or while a previous press is still within its
		// two-second lockout.
		if( !bUpdateExec && !C_AdsDataInters.bOnDisp ){
			if( Input.GetKey( KeyCode.Escape ) ){		// エスケープキー入力時
				bUpdateExec = true;
				// On Escape with Zucks available, Zucks is shown with no delay. bOnDisp is set
				// here because scSetShow is started directly and does not pass through
				// setDispersion, which would otherwise set it.
				if( C_AdsDataInters.bUseZucks ){
					C_AdsDataInters.bOnDisp = true;
					StartCoroutine(scSetShow("Zucks",0f) );
				} else{
					// Otherwise a network is picked with no frequency counting and no delay.
					setDispersion(false,0f);
				}
				StartCoroutine("scUpdateExec");
			} else if( Input.GetKey( KeyCode.Home ) || Input.GetKey( KeyCode.Menu ) ){		// メニューキー入力時
				bUpdateExec = true;
				setDispersion(false,0f);
				StartCoroutine("scUpdateExec");
			}
		}
	}

	// ■ｍ■ scUpdateExec キー入力一応重複防止用
	IEnumerator scUpdateExec(){
		yield return new WaitForSeconds(2f);
		bUpdateExec = false;
	}


//***************************************************************************************************
// AwakeInters
	
	public void	AwakeInters(){

		// 「広告ID」の設定
		C_AdsDataInters.NendApiKey = C_AdsDataInters.NendApiKey_Android;
		C_AdsDataInters.NendSpotId = C_AdsDataInters.NendSpotId_Android;
		C_AdsDataInters.ZucksMediaID = C_AdsDataInters.ZucksMediaID_Android;

		// A network is prepared only when its prefab and all of its IDs are present. Otherwise its
		// use flag is cleared and its rate is set to 0, so setDispersion's weighted pick leaves it
		// out.
		if( C_AdsDataInters.goNend != null && 
			C_AdsDataInters.NendApiKey != null && C_AdsDataInters.NendApiKey != string.Empty && 
			C_AdsDataInters.NendSpotId != null && C_AdsDataInters.NendSpotId != string.Empty ){
			// 広告取得準備開始
			NendPrepara();
		} else {
			C_AdsDataInters.bUseNend = false;
			C_AdsDataInters.iRateNend = 0;
		}
		if( C_AdsDataInters.goZucks != null && 
			C_AdsDataInters.ZucksMediaID != null && C_AdsDataInters.ZucksMediaID != string.Empty ){
			// 広告取得準備開始
			ZucksPrepara();
		} else {
			C_AdsDataInters.bUseZucks = false;
			C_AdsDataInters.iRateZucks = 0;
		}

		goTmp = null;
	}


//***************************************************************************************************
// 非同期メソッド
//***************************************************************************************************
	
//***************************************************************************************************
// Nend関連
//***************************************************************************************************

	// ■ｍ■ NendPrepara
	private void	NendPrepara(){

		// NendAdInterstitial -- Prefab インスタンス化
		goTmp = Instantiate( C_AdsDataInters.goNend ) as GameObject;
		goTmp.name = "NendAdInterstitial";

		// NendAdInterstitial コンポーネント取得
		C_AdsDataInters.gcNend = goTmp.GetComponent<NendUnityPlugin.AD.NendAdInterstitial>();
		goTmp = null;

		// A prefab without the NendAdInterstitial component disables Nend in the same way as
		// missing IDs, before any handler is attached or any load is requested.
		if( C_AdsDataInters.gcNend == null ){
			C_AdsDataInters.bUseNend = false;
			C_AdsDataInters.iRateNend = 0;
			return;
		}

		// The three handlers attached here have empty bodies, so these events change no state in
		// this class.
		NendUnityPlugin.AD.NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAdNend;	// データ受信完了通知
		NendUnityPlugin.AD.NendAdInterstitial.Instance.AdShown += OnShowInterstitialAdNend;			// 広告表示時通知
		NendUnityPlugin.AD.NendAdInterstitial.Instance.AdClicked += OnClickInterstitialAdNend;		// 広告タップ時通知

		// Starts loading the ad for the key and spot. bUseNend is set right after this, without
		// waiting for AdLoaded, so a show can be requested before loading ends.
		C_AdsDataInters.gcNend.Load( C_AdsDataInters.NendApiKey, C_AdsDataInters.NendSpotId );			// 実行

		C_AdsDataInters.bUseNend = true;
	}


// OnFinishLoadInterstitialAdNend / OnClickInterstitialAdNend / OnShowInterstitialAdNend　Nend 特に処理なし
	// ■ｍ■ OnFinishLoadInterstitialAdNend　Nend -- データ受信完了通知
	public void OnFinishLoadInterstitialAdNend(object sender, NendUnityPlugin.AD.NendAdInterstitialLoadEventArgs args) {
	}

	// ■ｍ■ OnClickInterstitialAdNend　Nend -- 広告クリック時通知
	public void OnClickInterstitialAdNend(object sender, NendUnityPlugin.AD.NendAdInterstitialClickEventArgs args) {
	}
	
	// ■ｍ■ OnShowInterstitialAdNend　Nend -- 広告表示時通知
	public void OnShowInterstitialAdNend(object sender, NendUnityPlugin.AD.NendAdInterstitialShowEventArgs args) {
	}


//***************************************************************************************************
// Zucks関連
//***************************************************************************************************

	// ■ｍ■ ZucksPrepara
	private void	ZucksPrepara(){

		// ZucksAdStartShowInterstitial コンポーネント取得
		C_AdsDataInters.gcZucks = C_AdsDataInters.goZucks.GetComponent<ZucksAdStartShowInterstitial>();
		// MediaId is written to the component on the prefab itself before it is instantiated, so
		// the clone made below carries the same value.
		C_AdsDataInters.gcZucks.MediaId = C_AdsDataInters.ZucksMediaID;

		// ZucksAdStartShowInterstitial -- Prefab インスタンス化
		goTmp = Instantiate( C_AdsDataInters.goZucks ) as GameObject;
		goTmp.name = "ZucksAdInters";

		// ZucksAdStartShowInterstitial コンポーネント取得
		C_AdsDataInters.gcZucks = goTmp.GetComponent<ZucksAdStartShowInterstitial>();
		goTmp = null;

		if( C_AdsDataInters.gcZucks == null ){
			C_AdsDataInters.bUseZucks = false;
			C_AdsDataInters.iRateZucks = 0;
			return;
		}
		
		C_AdsDataInters.bUseZucks = true;
	}


//***************************************************************************************************
// 分散専用
//***************************************************************************************************

	// ■ｍ■ setDispersion
	// 分散時に呼び出す
	public void	setDispersion(bool bFrequency = true,float fInterval = 9999f ){		// 表示からの間隔はスクリプトに設定がなかったら 9999f

		// Returns at once, with no counter changed, while another ad is pending or when neither
		// network is in use.
		if( C_AdsDataInters.bOnDisp || 
			( !C_AdsDataInters.bUseNend && !C_AdsDataInters.bUseZucks ) ){		// 使うアドネットワークが一つもない時は処理しません
			return;
		}

		C_AdsDataInters.bOnDisp = true;

		// 広告表示頻度 チェック処理
		if( bFrequency ){
			// Example with iFrequency 3: the first and second calls only raise the count and
			// return, and the third resets it to 0 and goes on, giving one ad per three calls.
			// bOnDisp is cleared on the early return so that later calls are not blocked.
			C_AdsDataInters.iCountFrequency++;
			if( C_AdsDataInters.iCountFrequency < C_AdsDataInters.iFrequency ){
				C_AdsDataInters.bOnDisp = false;
				return;
			}
			C_AdsDataInters.iCountFrequency = 0;
		}

		// 9999f is the parameter's default and means no interval was given. An explicit 0f, passed
		// by the key and fallback paths, skips the wait.
		if( fInterval == 9999f ){
			// スクリプトに設定がなかったので 基礎設定値 を使用する
			fInterval = C_AdsDataInters.fInterval;
		}

		string	strSelectNetwork = null;												// 表示する広告ネットワーク
		int		iAllRate = C_AdsDataInters.iRateNend + C_AdsDataInters.iRateZucks;		// 全体の比率
		int		iNowAllNum = C_AdsDataInters.iDispNumNend + C_AdsDataInters.iDispNumZucks;		// 今までの表示回数の合計
		// Each display uses up one unit of its network's rate, so a network's chance is its
		// remaining units over all remaining units. Example with iRateNend 3, iRateZucks 2 and one
		// Nend display so far: 4 units remain, iRand runs from 1 to 4, Nend wins on 1 or 2 (3 - 1)
		// and Zucks wins on 3 or 4.
		int		iRemainAllRate = iAllRate - iNowAllNum;									// 全体の残り回数

		// Once every unit is used, both display counts reset and the full rates apply again, so
		// each run of iRateNend + iRateZucks picks follows that ratio.
		if( iRemainAllRate <= 0 ){
			// リミットを全てクリアしてしまった時の処理 -- とりあえずはもう一度はじめからの比率に戻して考える ※ 出力はしません。一応でもしもの為。
			C_AdsDataInters.iDispNumNend = 0;
			C_AdsDataInters.iDispNumZucks = 0;
			iRemainAllRate = iAllRate;
		}
		// Random.Range with int arguments excludes the maximum, so the +1 makes iRemainAllRate
		// itself a possible result.
		int	iRand = Random.Range( 1, iRemainAllRate+1 );			// 1～全体の残り回数までの乱数値を取得
		// Nend
		if( iRand <= (C_AdsDataInters.iRateNend - C_AdsDataInters.iDispNumNend) ){
			strSelectNetwork = "Nend";
			C_AdsDataInters.iDispNumNend += 1;
		// Zucks
		} else if( iRand <= iRemainAllRate ){
			strSelectNetwork = "Zucks";
			C_AdsDataInters.iDispNumZucks += 1;
		// それ以外の時は Nend
		} else if(C_AdsDataInters.bUseNend ){
			strSelectNetwork = "Nend";
			C_AdsDataInters.iDispNumNend += 1;
		// それでもなかった場合は Zucks
		} else if(C_AdsDataInters.bUseZucks ){
			strSelectNetwork = "Zucks";
			C_AdsDataInters.iDispNumZucks += 1;
		}

		// 計算結果から表示するアドネットワークを決定
		if( strSelectNetwork != null ){
			setShow(strSelectNetwork,fInterval);
		} else {
			C_AdsDataInters.bOnDisp = false;
		}
	}


//***************************************************************************************************
// 表示専用
//***************************************************************************************************
	
	// ■ｍ■ setShow
	// 強制表示時に呼出し
	public void	setShow( string strAdn, float fInterval ){

		// Any name other than these two is ignored and nothing is started.
		if( strAdn == "Nend" || strAdn == "Zucks" ){

			StartCoroutine( scSetShow( strAdn, fInterval ) );		// コルーチン実行
		}
	}

	// ■ｍ■ scSetShow
	private IEnumerator	scSetShow( string strAdn, float fInterVal ){

		// 指定した時間待つ ※ しないのであればすぐ実行される
		yield return new WaitForSeconds(fInterVal);

		// bOnDisp is cleared before the show call, so the fallback to setDispersion below is not
		// stopped by its own guard.
		C_AdsDataInters.bOnDisp = false;
		switch( strAdn ){
		case "Nend":
			if( C_AdsDataInters.bUseNend ){
				NendUnityPlugin.AD.NendAdInterstitial.Instance.Show( C_AdsDataInters.NendSpotId );				// Nend 実行
			} else {
				// If the chosen network is not in use, a fresh pick is made with no frequency
				// counting and no delay.
				setDispersion(false,0f);
			}
			break;
		
		case "Zucks":
			if( C_AdsDataInters.bUseZucks ){
				C_AdsDataInters.gcZucks.ShowInterstitial( "ZucksAdInters", null, null );	// Zucks 実行
			} else {
				setDispersion(false,0f);
			}
			break;
		
		default:
			break;
		}
	}
}
