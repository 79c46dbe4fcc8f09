using UnityEngine;

// ゲーム全体の管理 : VideoReward がタグ "GameManager" から探す
public class GameManager : MonoBehaviour
{
}
