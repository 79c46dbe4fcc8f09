/*
 * Rotates one banner slot between the Nend and Zucks ad networks by weighted random choice.
 * AwakeBanner must run first. For each network that has a prefab, a positive rate and credentials,
 * it configures the banner component (size, edge, margins scaled by AdsManager.instance's device
 * ratio); otherwise it zeroes that network's rate and flag. setDispersion then picks a network,
 * lets setShowExec swap the visible banner, and re-invokes itself every fSwitchTime seconds until
 * setHide cancels it. All state lives in C_AdsDataBanner, which every method reads and writes.
 */
using UnityEngine;

public class AdsManagerBanner : MonoBehaviour
{
    public AdsDataClass.AdsDataBanner C_AdsDataBanner = new AdsDataClass.AdsDataBanner();
    GameObject goTmp;
    /// <summary>
    /// Set by the first setDispersion call that finds Nend usable, so that call shows Nend without
    /// a draw and without spending a random pick.
    /// </summary>
    bool bFirstDisp = false;
    /// <summary>
    /// The Zucks prefab is instantiated only on its first show; every later show or hide goes to
    /// that clone.
    /// </summary>
    bool bZucksFirst = false;
    
    private void Awake()
    {
        // Keeps this object and its pending Invoke loop alive across scene loads.
        DontDestroyOnLoad(this);
    }
    //バナー表示共通のAwake関数
    public void AwakeBanner()
    {
        // The active key fields take the Android values whatever the platform; iOS values reach
        // only the Nend component, through NendPrepara.
        C_AdsDataBanner.NendApiKey = C_AdsDataBanner.NendApiKey_Android;
        C_AdsDataBanner.NendSpotId = C_AdsDataBanner.NendSpotId_Android;
        C_AdsDataBanner.ZucksMediaID = C_AdsDataBanner.ZucksMediaID_Android;

        // Failing any condition zeroes the network's rate, so setDispersion's weighting gives it
        // no share of the draws.
        if (C_AdsDataBanner.goNend != null
            && 0 < C_AdsDataBanner.iRateNend
            && C_AdsDataBanner.NendApiKey != null && C_AdsDataBanner.NendApiKey != string.Empty
            && C_AdsDataBanner.NendSpotId != 0
            )
        {
            NendPrepara();
        }
        else
        {
            C_AdsDataBanner.iRateNend = 0;
            C_AdsDataBanner.bUseNend = false;
        }

        if (C_AdsDataBanner.goZucks != null
            && 0 < C_AdsDataBanner.iRateZucks
            && C_AdsDataBanner.ZucksMediaID != null && C_AdsDataBanner.ZucksMediaID != string.Empty
            )
        {
            ZucksPrepara();
        }
        else
        {
            C_AdsDataBanner.iRateZucks = 0;
            C_AdsDataBanner.bUseZucks = false;
        }
    }
    // Nendの場合の前準備
    void NendPrepara()
    {
        C_AdsDataBanner.gcNend = C_AdsDataBanner.goNend.GetComponent<NendUnityPlugin.AD.NendAdBanner>();

        // A prefab without the banner component disables Nend the same way a missing prefab does.
        if (C_AdsDataBanner.gcNend == null)
        {
            C_AdsDataBanner.iRateNend = 0;
            C_AdsDataBanner.bUseNend = false;
            return;
        }

        // Both platforms' credentials are written onto the prefab's component before it is cloned,
        // so the clone carries them.
        C_AdsDataBanner.gcNend.account.android.apiKey = C_AdsDataBanner.NendApiKey_Android;
        C_AdsDataBanner.gcNend.account.android.spotID = C_AdsDataBanner.NendSpotId_Android;
        C_AdsDataBanner.gcNend.account.iOS.apiKey = C_AdsDataBanner.NendApiKey_iOS;
        C_AdsDataBanner.gcNend.account.iOS.spotID = C_AdsDataBanner.NendSpotId_iOS;

        // アドネットワークの特定ファイル(prefab)と本スクリプトのプロパティを関連付け -------------
        C_AdsDataBanner.gcNend.size = NendUnityPlugin.AD.NendAdBanner.BannerSize.SP;
        // Automatic display is off, so the banner appears only through setShow.
        C_AdsDataBanner.gcNend.automaticDisplay = false;
        // Slot 0 holds the vertical edge, slot 1 horizontal centring.
        C_AdsDataBanner.gcNend.gravity = new NendUnityPlugin.Common.Gravity[2];
        if ((int)C_AdsDataBanner.E_AdsPosH == (int)AdsDataClass.enumAdsPosH.BOTTOM)
        {
            C_AdsDataBanner.gcNend.gravity[0] = NendUnityPlugin.Common.Gravity.BOTTOM;
        }
        else
        {
            C_AdsDataBanner.gcNend.gravity[0] = NendUnityPlugin.Common.Gravity.TOP;
        }
        C_AdsDataBanner.gcNend.gravity[1] = NendUnityPlugin.Common.Gravity.CENTER_HORIZONTAL;

        // 解像度比を取り込む
        float fMarBtm = C_AdsDataBanner.iMarginBottom;
        float fMarTop = C_AdsDataBanner.iMarginTop;
        // ディスプレイ比への変換
        float fPreSpace = 0f;       //整える前の空白
        float fAfterSpace = 0f;     //整えた後の空白

        // Only the part of a margin beyond iPinchNum*50 is scaled by fRatioCalc. Example: margin
        // 120, iPinchNum 1, ratio 1.5 gives fPreSpace 50, fAfterSpace 70, and 120 + 105 - 70 =
        // 155, that is 50 + 70*1.5. A margin below the fixed part gives a negative fAfterSpace and
        // shrinks the margin instead.
        if (AdsManager.instance.C_AdsDeviceInfo.fRatioCalc != 1)
        {
            if (0 < fMarBtm)
            {
                fPreSpace = C_AdsDataBanner.iPinchNum * 50;
                fAfterSpace = fMarBtm - fPreSpace;
                fMarBtm += fAfterSpace * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fAfterSpace;
            }
            if (0 < fMarTop)
            {
                fPreSpace = C_AdsDataBanner.iPinchNum * 50;
                fAfterSpace = fMarTop - fPreSpace;
                fMarTop += fAfterSpace * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fAfterSpace;
            }
        }

        // Y座標位置をセット
        if (0 < fMarBtm && (int)C_AdsDataBanner.E_AdsPosH == (int)AdsDataClass.enumAdsPosH.BOTTOM)
        {
            C_AdsDataBanner.gcNend.margin.bottom = fMarBtm;
        }
        else
        {
            C_AdsDataBanner.gcNend.margin.bottom = 0;
        }
        if (0 < fMarTop && C_AdsDataBanner.E_AdsPosH == AdsDataClass.enumAdsPosH.TOP)
        {
            C_AdsDataBanner.gcNend.margin.top = fMarTop;
        }
        else
        {
            C_AdsDataBanner.gcNend.margin.top = 0;
        }
        C_AdsDataBanner.gcNend.margin.left = 0;
        C_AdsDataBanner.gcNend.margin.right = 0;

        // The configured prefab is cloned and goNend/gcNend are repointed to the clone, so later
        // Show and Hide calls act on the live instance.
        goTmp = GameObject.Instantiate(C_AdsDataBanner.goNend) as GameObject;
        C_AdsDataBanner.gcNend = goTmp.GetComponent<NendUnityPlugin.AD.NendAdBanner>();
        C_AdsDataBanner.goNend = goTmp;
        goTmp = null;
        C_AdsDataBanner.bUseNend = true;
    }
    // Zucksの場合の前準備
    void ZucksPrepara()
    {
        // Unlike Nend, the Zucks prefab is configured here but not cloned; setShow clones it on
        // its first show.
        C_AdsDataBanner.gcZucks = C_AdsDataBanner.goZucks.GetComponent<ZucksAdStartShowRelativeBanner>();
        
        if (C_AdsDataBanner.gcZucks == null)
        {
            C_AdsDataBanner.iRateZucks = 0;
            C_AdsDataBanner.bUseZucks = false;
            return;
        }

        C_AdsDataBanner.gcZucks.MediaId = C_AdsDataBanner.ZucksMediaID;
        // The size is fixed at 320x50 regardless of device ratio.
        C_AdsDataBanner.gcZucks.Width = 320f;
        C_AdsDataBanner.gcZucks.Height = 50f;
        C_AdsDataBanner.gcZucks.Position = new BannerPosition[2];
        if ((int)C_AdsDataBanner.E_AdsPosH == (int)AdsDataClass.enumAdsPosH.BOTTOM)
        {
            C_AdsDataBanner.gcZucks.Position[0] = BannerPosition.BOTTOM;
        }
        else
        {
            C_AdsDataBanner.gcZucks.Position[0] = BannerPosition.TOP;
        }
        C_AdsDataBanner.gcZucks.Position[1] = BannerPosition.CENTER_HORIZONTAL;

        // 解像度比を取り込む
        float fMarBtm = C_AdsDataBanner.iMarginBottom;
        float fMarTop = C_AdsDataBanner.iMarginTop;
        // ディスプレイ比への変換
        float fPreSpace = 0f;       //整える前の空白
        float fAfterSpace = 0f;     //整えた後の空白

        if (AdsManager.instance.C_AdsDeviceInfo.fRatioCalc != 1)
        {
            if (0 < fMarBtm)
            {
                fPreSpace = C_AdsDataBanner.iPinchNum * 50;
                fAfterSpace = fMarBtm - fPreSpace;
                fMarBtm += fAfterSpace * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fAfterSpace;
            }
            if (0 < fMarTop)
            {
                fPreSpace = C_AdsDataBanner.iPinchNum * 50;
                fAfterSpace = fMarTop - fPreSpace;
                fMarTop += fAfterSpace * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - fAfterSpace;
            }
        }

        // Y座標位置をセット
        if (0 < fMarBtm && (int)C_AdsDataBanner.E_AdsPosH == (int)AdsDataClass.enumAdsPosH.BOTTOM)
        {
            C_AdsDataBanner.gcZucks.margin.bottom = fMarBtm;
        }
        else
        {
            C_AdsDataBanner.gcZucks.margin.bottom = 0;
        }
        if (0 < fMarTop && C_AdsDataBanner.E_AdsPosH == AdsDataClass.enumAdsPosH.TOP)
        {
            C_AdsDataBanner.gcZucks.margin.top = fMarTop;
        }
        else
        {
            C_AdsDataBanner.gcZucks.margin.top = 0;
        }
        C_AdsDataBanner.gcZucks.margin.left = 0;
        C_AdsDataBanner.gcZucks.margin.right = 0;

        goTmp = null;
        C_AdsDataBanner.bUseZucks = true;
    }
    // ネットワーク切り替え処理
    public void setDispersion()
    {
        // Clears any pending scheduled call, so a direct call does not leave two switch loops
        // running.
        base.CancelInvoke("setDispersion");

        // Picks are weighted without replacement. Each network has a quota equal to its rate per
        // round, and iRate is the number of picks left in the round. When the round is used up,
        // the counters reset. Example: Nend 2, Zucks 1. After one Nend display iRate is 2, and a
        // draw of 1 gives Nend while 2 gives Zucks.
        int iRateTotal = C_AdsDataBanner.iRateNend + C_AdsDataBanner.iRateZucks;
        int iDispNumTotal = C_AdsDataBanner.iDispNumNend + C_AdsDataBanner.iDispNumZucks;
        int iRate = iRateTotal - iDispNumTotal;
        if (iRate <= 0)
        {
            C_AdsDataBanner.iDispNumNend = 0;
            C_AdsDataBanner.iDispNumZucks = 0;
            iRate = C_AdsDataBanner.iRateNend + C_AdsDataBanner.iRateZucks;
        }

        // Kept so setShowExec can tell whether the network changed.
        C_AdsDataBanner.strPrevAdn = C_AdsDataBanner.strNowAdn;

        if (!bFirstDisp && C_AdsDataBanner.bUseNend)
        {
            bFirstDisp = true;
            C_AdsDataBanner.strNowAdn = "Nend";
            C_AdsDataBanner.iDispNumNend++;
        }
        else
        {
            // Unity's integer Random.Range excludes its upper bound, so iRand runs from 1 to
            // iRate. Values up to Nend's remaining quota choose Nend, and the rest choose Zucks.
            int iRand = Random.Range(1, iRate + 1);
            if (iRand <= (C_AdsDataBanner.iRateNend - C_AdsDataBanner.iDispNumNend))
            {
                C_AdsDataBanner.strNowAdn = "Nend";
                C_AdsDataBanner.iDispNumNend++;
            }
            else if (iRand <= iRate)
            {
                C_AdsDataBanner.strNowAdn = "Zucks";
                C_AdsDataBanner.iDispNumZucks++;
            }
            else
            {
                if (C_AdsDataBanner.bUseNend)
                {
                    C_AdsDataBanner.strNowAdn = "Nend";
                    C_AdsDataBanner.iDispNumNend++;
                }
                else if (C_AdsDataBanner.bUseZucks)
                {
                    C_AdsDataBanner.strNowAdn = "Zucks";
                    C_AdsDataBanner.iDispNumZucks++;
                }
            }
        }

        // 表示実行判断
        setShowExec();
        // Schedules the next switch. The banner keeps rotating until setHide or another
        // setDispersion cancels it.
        base.Invoke("setDispersion", C_AdsDataBanner.fSwitchTime);
        
        return;
    }
    // 表示実行判断
    void setShowExec()
    {
        // Nothing happens when the same network is drawn again, so its banner stays up untouched.
        // On a change, both networks are hidden before the new one is shown, except on the first
        // display after start or setHide, when strPrevAdn is null.
        if (C_AdsDataBanner.strNowAdn != C_AdsDataBanner.strPrevAdn)
        {
            if (C_AdsDataBanner.strPrevAdn != null)
            {
                if (C_AdsDataBanner.bUseNend) setShow("Nend", false);
                if (C_AdsDataBanner.bUseZucks) setShow("Zucks", false);
            }
            setShow(C_AdsDataBanner.strNowAdn, true);
        }

        return;
    }
    // 表示処理
    void setShow(string strAdn, bool bShow)
    {
        switch (strAdn)
        {
            case "Nend":
                if (C_AdsDataBanner.bUseNend != true) break;
                if (bShow) C_AdsDataBanner.gcNend.Show();
                else C_AdsDataBanner.gcNend.Hide();
                break;
            case "Zucks":
                if (C_AdsDataBanner.bUseZucks != true) break;
                // The first Zucks show only clones the prefab and repoints goZucks/gcZucks to the
                // clone, with no ShowRelative call. A hide before that first show does nothing.
                if (!bZucksFirst)
                {
                    if (bShow)
                    {
                        bZucksFirst = true;
                        C_AdsDataBanner.goZucks = GameObject.Instantiate(C_AdsDataBanner.goZucks) as GameObject;
                        C_AdsDataBanner.gcZucks = C_AdsDataBanner.goZucks.GetComponent<ZucksAdStartShowRelativeBanner>();
                    }
                }
                else
                {
                    if (bShow) C_AdsDataBanner.gcZucks.ShowRelative();
                    else C_AdsDataBanner.gcZucks.Hide();
                }
                break;
            // Any other name, including null, hides everything on false. On true it shows Nend if
            // usable, otherwise Zucks.
            default:
                if (!bShow) setHide();
                else if (C_AdsDataBanner.bUseNend) C_AdsDataBanner.gcNend.Show();
                else if (C_AdsDataBanner.bUseZucks) C_AdsDataBanner.gcZucks.ShowRelative();
                break;
        }

    }
    public void setHide()
    {
        // Stops rotation and clears both names, so the next setDispersion shows its pick without
        // the hide pass.
        base.CancelInvoke("setDispersion");
        if (C_AdsDataBanner.bUseNend) setShow("Nend", false);
        if (C_AdsDataBanner.bUseZucks) setShow("Zucks", false);
        C_AdsDataBanner.strNowAdn = null;
        C_AdsDataBanner.strPrevAdn = null;
    }

}
