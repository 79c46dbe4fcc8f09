/*
 * Sets up a nend icon ad component from the settings held in C_AdsDataIcon and then shows or hides
 * it on a timer. AwakeIcon must run first: it clamps the icon count, forces centering for larger
 * counts, and either calls NendPrepara or turns nend off through iRateNend and bUseNend.
 * NendPrepara writes keys, gravity, scaled margins and per-icon spacing onto the prefab's
 * component, then instantiates it and points goNend and gcNend at the clone. setDispersion repeats
 * every fSwitchTime seconds, passing the current network to setShowExec, and setHide stops that
 * cycle and clears the state.
 */
using UnityEngine;
public class AdsManagerIcon : MonoBehaviour {
	/// <summary>
	/// Holds the instantiated clone only during NendPrepara and is set back to null right after.
	/// </summary>
	private GameObject goTmp;
	/// <summary>
	/// Shared settings and runtime state, read and written by every method here.
	/// </summary>
	public AdsDataClass.AdsDataIcon C_AdsDataIcon = new AdsDataClass.AdsDataIcon();
	private void Awake(){
		// Passing the component keeps its GameObject alive across scene loads, so the timer and
		// the cloned ad persist.
		DontDestroyOnLoad(this);
	}
	public void AwakeIcon(){
		// The Android key and spot id go into the generic fields, which are what the check below
		// tests; the iOS values are only written onto the component in NendPrepara.
		C_AdsDataIcon.NendApiKey = C_AdsDataIcon.NendApiKey_Android;
		C_AdsDataIcon.NendSpotId = C_AdsDataIcon.NendSpotId_Android;
		C_AdsDataIcon.iIconSize = 50;

		// Counts outside 1 to 6 fall back to 1, so 0 or 7 both become 1.
		if(C_AdsDataIcon.iIconNum < 1 || 6 < C_AdsDataIcon.iIconNum){
			C_AdsDataIcon.iIconNum = 1;
		}
		// Only a count of 6 reaches this; with iWDensity 340, 340 - 6*50 = 40 < 60, so it drops to
		// 5, while with 360 the gap is exactly 60 and 6 stays.
		if(5 < C_AdsDataIcon.iIconNum){
			if(AdsManager.instance.C_AdsDeviceInfo.iWDensity - C_AdsDataIcon.iIconNum * C_AdsDataIcon.iIconSize < 60){
				C_AdsDataIcon.iIconNum = 5;
			}
		}
		// Four or more icons are always centered, and side margins are cleared so they cannot
		// offset the row.
		if(4 <= C_AdsDataIcon.iIconNum){
			C_AdsDataIcon.E_AdsPosW = AdsDataClass.enumAdsPosW.CENTER;
			C_AdsDataIcon.iMarginLeft = 0;
			C_AdsDataIcon.iMarginRight = 0;
		}

		// Every condition must hold; otherwise the rate is zeroed and bUseNend is false, which
		// makes setShow ignore nend entirely.
		if(C_AdsDataIcon.goNend != null && 0 < C_AdsDataIcon.iRateNend && C_AdsDataIcon.NendApiKey != null && C_AdsDataIcon.NendApiKey != string.Empty && C_AdsDataIcon.NendSpotId != 0){
			NendPrepara();
		}else{
			C_AdsDataIcon.iRateNend = 0;
			C_AdsDataIcon.bUseNend = false;
		}
	}

	private void NendPrepara(){
		// The component is read from the prefab object; if it has none, nend is disabled and no
		// clone is made.
		C_AdsDataIcon.gcNend = C_AdsDataIcon.goNend.GetComponent<NendUnityPlugin.AD.NendAdIcon>();
		if(C_AdsDataIcon.gcNend == null){
			C_AdsDataIcon.iRateNend = 0;
			C_AdsDataIcon.bUseNend = false;
			return;
		}
		C_AdsDataIcon.gcNend.account.android.apiKey = C_AdsDataIcon.NendApiKey_Android;
		C_AdsDataIcon.gcNend.account.android.spotID = C_AdsDataIcon.NendSpotId_Android;
		C_AdsDataIcon.gcNend.account.iOS.apiKey = C_AdsDataIcon.NendApiKey_iOS;
		C_AdsDataIcon.gcNend.account.iOS.spotID = C_AdsDataIcon.NendSpotId_iOS;
		C_AdsDataIcon.gcNend.orientation = NendUnityPlugin.Common.Orientation.PORTRAIT;
		// Automatic display is off, so the ad only appears when setShow calls Show.
		C_AdsDataIcon.gcNend.automaticDisplay = false;
		C_AdsDataIcon.gcNend.outputLog = false;

		// Two gravity entries: vertical first (TOP or BOTTOM), then horizontal.
		C_AdsDataIcon.gcNend.gravity = new NendUnityPlugin.Common.Gravity[2];
		if(C_AdsDataIcon.E_AdsPosH == AdsDataClass.enumAdsPosH.TOP){
			C_AdsDataIcon.gcNend.gravity[0] = NendUnityPlugin.Common.Gravity.TOP;
		}else{
			C_AdsDataIcon.gcNend.gravity[0] = NendUnityPlugin.Common.Gravity.BOTTOM;
		}
		if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.LEFT){
			C_AdsDataIcon.gcNend.gravity[1] = NendUnityPlugin.Common.Gravity.LEFT;
		}else if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
			C_AdsDataIcon.gcNend.gravity[1] = NendUnityPlugin.Common.Gravity.RIGHT;
		}else{
			C_AdsDataIcon.gcNend.gravity[1] = NendUnityPlugin.Common.Gravity.CENTER_HORIZONTAL;
		}

		// When fRatioCalc is not 1, a nonzero margin keeps its first iPinchNum*50 units and scales
		// only the rest: margin 130, iPinchNum 1, fRatioCalc 1.5 gives 130 + 80*1.5 - 80 = 170,
		// which is 50 + 120.
		float floatMarginTop = C_AdsDataIcon.iMarginTop;
		float floatMarginBottom = C_AdsDataIcon.iMarginBottom;
		float floatTmpPinch = 0;
		float floatTmpPinchMargin = 0;
		if(AdsManager.instance.C_AdsDeviceInfo.fRatioCalc != 1.0f){
			if(0 < floatMarginBottom){
				floatTmpPinch = C_AdsDataIcon.iPinchNum * 50;
				floatTmpPinchMargin = floatMarginBottom - floatTmpPinch;
				floatMarginBottom += floatTmpPinchMargin * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - floatTmpPinchMargin;
			}
			if(0 < floatMarginTop){
				floatTmpPinch = C_AdsDataIcon.iPinchNum * 50;
				floatTmpPinchMargin = floatMarginTop - floatTmpPinch;
				floatMarginTop += floatTmpPinchMargin * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc - floatTmpPinchMargin;
			}
		}
		C_AdsDataIcon.gcNend.margin.bottom = floatMarginBottom;
		C_AdsDataIcon.gcNend.margin.top = floatMarginTop;
		C_AdsDataIcon.gcNend.margin.left = C_AdsDataIcon.iMarginLeft;
		C_AdsDataIcon.gcNend.margin.right = C_AdsDataIcon.iMarginRight;

		int intMarginLeft = 0;
		int intMarginRight = 0;
		if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.CENTER){
			intMarginRight = AdsManager.instance.C_AdsDeviceInfo.iWDensity - (C_AdsDataIcon.iIconSize * C_AdsDataIcon.iIconNum);
		}else if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT || C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.LEFT){
			// For side placement, the margin on the anchored edge is replaced with a fixed value
			// per icon count times fRatioCalc, overriding iMarginLeft or iMarginRight set just
			// above; for example, LEFT with 2 icons and fRatioCalc 2 gives a left margin of 24.
			switch(C_AdsDataIcon.iIconNum) {
				case 1:
					if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
						C_AdsDataIcon.gcNend.margin.right = 9 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}else{
						C_AdsDataIcon.gcNend.margin.left = 9 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
				case 2:
					if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
						C_AdsDataIcon.gcNend.margin.right = 12 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}else{
						C_AdsDataIcon.gcNend.margin.left = 12 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
				case 3:
					if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
						C_AdsDataIcon.gcNend.margin.right = 12.4f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}else{
						C_AdsDataIcon.gcNend.margin.left = 12.4f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
				case 4:
					if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
						C_AdsDataIcon.gcNend.margin.right = 23.7f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}else{
						C_AdsDataIcon.gcNend.margin.left = 23.7f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
				case 5:
					if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
						C_AdsDataIcon.gcNend.margin.right = 10.7f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}else{
						C_AdsDataIcon.gcNend.margin.left = 10.7f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
				case 6:
					if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
						C_AdsDataIcon.gcNend.margin.right = 9 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}else{
						C_AdsDataIcon.gcNend.margin.left = 9 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
					}
					break;
			}
		}

		// One Icon per counted slot, each iIconSize wide, untitled, with no own gravity and zero
		// top and bottom margins.
		C_AdsDataIcon.gcNend.icon = new NendUnityPlugin.AD.NendAdIcon.Icon[C_AdsDataIcon.iIconNum];
		for(int intI=0;intI<C_AdsDataIcon.gcNend.icon.Length;intI++){
			C_AdsDataIcon.gcNend.icon[intI] = new NendUnityPlugin.AD.NendAdIcon.Icon();
			C_AdsDataIcon.gcNend.icon[intI].size = C_AdsDataIcon.iIconSize;
			C_AdsDataIcon.gcNend.icon[intI].spaceEnabled = false;
			C_AdsDataIcon.gcNend.icon[intI].titleVisible = false;
			C_AdsDataIcon.gcNend.icon[intI].titleColor = "#000000";
			C_AdsDataIcon.gcNend.icon[intI].gravity = new NendUnityPlugin.Common.Gravity[0];
			C_AdsDataIcon.gcNend.icon[intI].margin = new NendUnityPlugin.AD.NendAd.Margin();
			C_AdsDataIcon.gcNend.icon[intI].margin.top = 0;
			C_AdsDataIcon.gcNend.icon[intI].margin.bottom = 0;
			// Centered rows put a fixed left gap on every icon except the first, so 3 icons get 0,
			// 11, 11; a single icon gets no gap.
			if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.CENTER){
				switch(C_AdsDataIcon.iIconNum){
					case 2:
						if(intI != 0){
								C_AdsDataIcon.gcNend.icon[intI].margin.left = 11;
						}
						break;
					case 3:
						if(intI != 0){
							C_AdsDataIcon.gcNend.icon[intI].margin.left = 11;
						}
						break;
					case 4:
						if(intI != 0){
							C_AdsDataIcon.gcNend.icon[intI].margin.left = 24;
						}
						break;
					case 5:
						if(intI != 0){
							C_AdsDataIcon.gcNend.icon[intI].margin.left = 12;
						}
						break;
					case 6:
						if(intI != 0){
							C_AdsDataIcon.gcNend.icon[intI].margin.left = 10;
						}
						break;
				}
			}else if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT || C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.LEFT){
				if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
					C_AdsDataIcon.gcNend.icon[intI].margin.left = 0;
				}else{
					C_AdsDataIcon.gcNend.icon[intI].margin.right = 0;
				}
				switch(C_AdsDataIcon.iIconNum){
					case 1:
						if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
							C_AdsDataIcon.gcNend.icon[intI].margin.right = 0;
						}else{
							C_AdsDataIcon.gcNend.icon[intI].margin.left = 0;
						}
						break;
					case 2:
						if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
							if(intI != C_AdsDataIcon.gcNend.icon.Length - 1){
								C_AdsDataIcon.gcNend.icon[intI].margin.right = 12 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}else{
							if(intI != 0){
								C_AdsDataIcon.gcNend.icon[intI].margin.left = 12 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						break;
					case 3:
						if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
							if(intI != C_AdsDataIcon.gcNend.icon.Length - 1){
								C_AdsDataIcon.gcNend.icon[intI].margin.right = 14.1f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}else{
							if(intI != 0){
								C_AdsDataIcon.gcNend.icon[intI].margin.left = 14.1f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						break;
					case 4:
						if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
							if(intI != C_AdsDataIcon.gcNend.icon.Length - 1){
								C_AdsDataIcon.gcNend.icon[intI].margin.right = 24.5f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}else{
							if(intI != 0){
								C_AdsDataIcon.gcNend.icon[intI].margin.left = 24.5f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
					break;
					case 5:
						if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
							if(intI != C_AdsDataIcon.gcNend.icon.Length - 1){
								C_AdsDataIcon.gcNend.icon[intI].margin.right = 12.5f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}else{
							if(intI != 0){
								C_AdsDataIcon.gcNend.icon[intI].margin.left = 12.5f * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						break;
					case 6:
						if(C_AdsDataIcon.E_AdsPosW == AdsDataClass.enumAdsPosW.RIGHT){
							if(intI != C_AdsDataIcon.gcNend.icon.Length - 1){
								C_AdsDataIcon.gcNend.icon[intI].margin.right = 10 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}else{
							if(intI != 0){
								C_AdsDataIcon.gcNend.icon[intI].margin.left = 10 * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc;
							}
						}
						break;
				}
			}
		}

		// The configured values live on the prefab's component, so the clone carries them; from
		// here on goNend and gcNend refer to the clone, which is what Show and Hide act on.
		goTmp = Instantiate(C_AdsDataIcon.goNend) as GameObject;
		C_AdsDataIcon.gcNend = goTmp.GetComponent<NendUnityPlugin.AD.NendAdIcon>();
		C_AdsDataIcon.goNend = goTmp;
		goTmp = null;
		C_AdsDataIcon.bUseNend = true;
	}
	public void setDispersion() {
		// Cancelling first keeps a single pending timer even when this is called from outside
		// while one is already scheduled.
		CancelInvoke("setDispersion");
		// With iRateNend 3 and iDispNumNend 0, intRemainRate is 3 and Random.Range(1, 4) yields 1
		// to 3, because the integer overload excludes its upper bound.
		int intRemainRate = C_AdsDataIcon.iRateNend - (C_AdsDataIcon.iDispNumNend);
		C_AdsDataIcon.strPrevAdn = C_AdsDataIcon.strNowAdn;
		int intRand = Random.Range(1, intRemainRate + 1);
		if(intRand <= (C_AdsDataIcon.iRateNend - (C_AdsDataIcon.iDispNumNend))){
			C_AdsDataIcon.strNowAdn = "Nend";
			C_AdsDataIcon.iDispNumNend += 1;
		}else{
			C_AdsDataIcon.strNowAdn = "Nend";
			C_AdsDataIcon.iDispNumNend += 1;
		}
		setShowExec();
		// Schedules itself by name, so the display cycle repeats until setHide cancels it.
		Invoke("setDispersion", C_AdsDataIcon.fSwitchTime);
	}
	public void setShowExec() {
		// The previous network is hidden only when one was recorded and differs from the current
		// one; on the first call strPrevAdn is null and this is skipped.
		if (C_AdsDataIcon.strPrevAdn != null && C_AdsDataIcon.strNowAdn != C_AdsDataIcon.strPrevAdn && C_AdsDataIcon.bUseNend) {
			setShow("Nend", false);
		}
		setShow(C_AdsDataIcon.strNowAdn, true);
	}
	/// <summary>
	/// Only "Nend" is recognised; any other name does nothing, and so does "Nend" when bUseNend is
	/// false.
	/// </summary>
	public void setShow (string strAdn, bool bShow) {
		switch (strAdn){
			case "Nend":
				if (C_AdsDataIcon.bUseNend){
					if(bShow){
						C_AdsDataIcon.gcNend.Show();
					}else{
						C_AdsDataIcon.gcNend.Hide();
					}
				}
				break;
		}
	}
	public void setHide(){
		// Stops the repeat, hides the ad if in use, and clears both names so the next
		// setDispersion starts as a first call.
		CancelInvoke("setDispersion");
		if(C_AdsDataIcon.bUseNend){
			setShow("Nend", false);
		}
		C_AdsDataIcon.strNowAdn = null;
		C_AdsDataIcon.strPrevAdn = null;
	}
}
