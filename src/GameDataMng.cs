/*
 * Keeps a running super-fever count that calucSuperFeverNum adds to.
 */
using UnityEngine;

// ゲームデータ管理
public class GameDataMng : MonoBehaviour
{
	public int iSuperFeverNum;

	// スーパーフィーバーの回数を加算
	public void calucSuperFeverNum(int iAddNum)
	{
		iSuperFeverNum += iAddNum;
	}
}
