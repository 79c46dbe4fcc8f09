using UnityEngine;

// 画面の座標を起点としてバナーを表示させる例を以下に記載しています。
// 画面の座標に対してバナーを1/4オフセットさせているため、バナーの左上部分は左揃えになっており
// 残り1/3の部分は画面外にはみ出ています。
// 起点となる画面の座標を中央に設定するとその座標を中心にバナーが表示されます。

public class ZucksAdStartShowRelativeBanner : ZucksAdNetworkBanner
{
	private void Awake()
	{
		// Keeps the banner across scene loads.
		DontDestroyOnLoad(this);
	}
	
	void Start()
	{
		// バナーを 画面幅の0.25倍、画面高さ0.5倍 の位置に(上辺を基準に)表示させます。
		ShowRelative(/* x=*/0.25f, /* y=*/0.5f, /*view=*/null);
	}
	
	void OnDestroy()
	{
		// バナーを非表示にします。
		Hide();
	}
}
