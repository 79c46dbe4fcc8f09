/*
 * Holds the fever buttons and movie panel the scene assigns; delMoviePanel destroys and clears the
 * panel, and the set methods remake a button only when it is missing or destroyed.
 */
using UnityEngine;

// フィーバータイム管理 : フィーバーボタン、動画パネル、メッセージ
public class FeverTimeManager : MonoBehaviour
{
	public GameObject goSuperFeverBtn;
	public GameObject goFeverBtn;
	public GameObject goMoviePanel;

	// スーパーフィーバーが溜まったメッセージ
	void showAddMsg()
	{
		Debug.Log("Super fever +1: a super-fever charge was added");
	}

	// 動画パネルを消す
	public void delMoviePanel()
	{
		Destroy(goMoviePanel);
		goMoviePanel = null;
	}

	// ボタンが無ければ作り直す
	void setSuperFeverBtn()
	{
		if(goSuperFeverBtn == null){
			goSuperFeverBtn = new GameObject("SuperFeverBtn");
		}
	}

	void setFeverBtn()
	{
		if(goFeverBtn == null){
			goFeverBtn = new GameObject("FeverBtn");
		}
	}
}
