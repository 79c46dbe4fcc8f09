/*
 * Opens the AP plugin's offer wall when C_AdsDataWall.APApiKey is set, and under the same
 * condition sends the device UUID at Start. setShow passes the key and fixed display options to
 * APUnityPlugin.show. With no key set, both methods do nothing.
 */
using UnityEngine;

//***************************************************************************************************
// named : AdsManagerWall
// ﾊ_処理概要            : ウォール系アドネットワーク処理
//                          Asset/_GameBase/Script/AdsManager.cs
//***************************************************************************************************

public class AdsManagerWall : MonoBehaviour {

//***************************************************************************************************
// View & Cs 参照変数

	public AdsDataClass.AdsDataWall		C_AdsDataWall = new AdsDataClass.AdsDataWall();
	private GameObject					goTmp;										// NCMB用



//***************************************************************************************************
// 同期メソッド
//***************************************************************************************************

	// ■ｍ■ Awake
	void	Awake(){
		// Keeps the object, and with it the configured key, across scene loads.
		DontDestroyOnLoad(this);
	}

	// ■ｍ■ Start
	void	Start (){

		// APUnityPlugin.SendUUID() は、アプリ起動後 正確な時間をもらった後に使わなければならない ※ AP製アドネットワーク使用時のみ
		if( C_AdsDataWall.APApiKey != null && C_AdsDataWall.APApiKey != string.Empty ){
			// Start runs once per instance, so the UUID is sent at most once while this object
			// lives.
			APUnityPlugin.SendUUID();
		}
	}



// #########################################################################################
//	▼▼　ここから ---- AP関連 ---- ▼▼
// #########################################################################################

	// ●　setShow　ウォール広告を表示する
	public void	setShow(){
		
		if( C_AdsDataWall.APApiKey != null && C_AdsDataWall.APApiKey != string.Empty ){
			APUnityPluginSetting parameters = new APUnityPluginSetting();
			// The plugin reads these flags and the key from the settings object; the orientation
			// is fixed to portrait, whatever the device rotation.
			parameters.setParam( APUnityPluginSetting.onStatusArea, true );
			parameters.setParam( APUnityPluginSetting.orientation , "UIInterfaceOrientationPortrait" );
			parameters.setParam( APUnityPluginSetting.isClose     , true );
			parameters.setParam( APUnityPluginSetting.AndroidAppKey , C_AdsDataWall.APApiKey );
			//ウォール呼び出し ※ parametersに指定したキーを登録することで挙動を制御する【具体的にはドキュメントを参照】
			APUnityPlugin.show(parameters);
		}
	}

	// ●　returnPopup 　ウォール側で準備した広告一覧をタップ後の処理 ※ 広告のリストを閉じる時に呼ばれる
	private void	returnPopup( string arg ){
	}

// #########################################################################################
//	▲▲　ここまで ---- AP関連 ---- ▲▲
// #########################################################################################

}
