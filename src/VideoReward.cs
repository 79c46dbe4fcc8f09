/*
 * Runs after a rewarded video. setVideoReward finds the GameManager-tagged object and, through its
 * FeverTimeManager and GameDataMng, removes the movie panel, adds one to the super-fever count and
 * rebuilds both fever buttons. APWebDataReward parses a reward response string into a dictionary
 * and reads three keys from it.
 */
using UnityEngine;
using System;
using APAdNetworkObjects.Scripts;
using System.Collections.Generic;

//広告終了後に実行される処理
//CallBackの中身を記述
public class VideoReward : MonoBehaviour
{
	private GameManager gameManagerObj;
	private FeverTimeManager feverTimeManagerObj;
	private GameDataMng gDM;

	public void setVideoReward()
	{
		Debug.Log("Video Reward Success");
		// The lookup is repeated on each call; with no object tagged GameManager this throws
		// before any reward is given.
		gameManagerObj = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		feverTimeManagerObj = gameManagerObj.GetComponent<FeverTimeManager>();
		gDM = gameManagerObj.GetComponent<GameDataMng>();

		//  動画再生後に実行したい処理を実装
		//------------------------------------------
		Debug.Log("CallBack Success!! I am CallBack.cs");

		// msgメソッドを呼ぶ場合にはInvoke()で時間差をつけないとだめ
		feverTimeManagerObj.Invoke("showAddMsg", 1.0f);

		// フォーカスが戻ったら今までのmovieを消して
		feverTimeManagerObj.delMoviePanel();

		// コンプリートしたのでスパーフィーバーが溜まる
		gDM.calucSuperFeverNum(1);

		// ボタンを消してまた再度
		UnityEngine.Object.Destroy(feverTimeManagerObj.goSuperFeverBtn);
		// Destroy takes effect at the end of the frame; the buttons are recreated 0.25 seconds
		// later through Invoke by method name.
		feverTimeManagerObj.goSuperFeverBtn = null;
		feverTimeManagerObj.Invoke("setSuperFeverBtn", 0.25f);
		UnityEngine.Object.Destroy(feverTimeManagerObj.goFeverBtn);
		feverTimeManagerObj.goFeverBtn = null;
		feverTimeManagerObj.Invoke("setFeverBtn", 0.25f);
		//------------------------------------------
	}

	// ===============================================
	// APAD / unity ios / android
	// ===============================================
	private void APWebDataReward(string APresponseText)
	{
		string RewardAmount = null;
		string RewardUnit = null;
		string USERID = null;
		
		Dictionary<string, string> dict = APUnityPlugin.parseObjectToDictionary(APresponseText);
		
		// TryGetValue leaves each variable null when its key is absent.
		dict.TryGetValue("RewardAmount", out RewardAmount);
		dict.TryGetValue("RewardUnit", out RewardUnit);
		dict.TryGetValue("USERID", out USERID);
	}
}
