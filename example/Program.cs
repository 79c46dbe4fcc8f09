// The engine's part, and no more: builds the scene that the editor would build, runs its frames on the
// stand-in clock and takes typed commands (see README). Keys and ids are made-up values for the stand-ins.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using NendUnityPlugin.AD;
using UnityEngine;

/// <summary>
/// Scene.Build puts the game components on one tagged object and puts AdsManager, with its banner,
/// icon, interstitial, wall and video prefabs, on another. All of this happens inside
/// EngineHost.LoadScene, so Awake reaches each component only after the closure has set every
/// field. Main resets the host folder, builds once and runs a first frame so Start runs. It then
/// turns each input line into one command through Run and runs one more frame after it. A failing
/// command prints its error and the loop goes on.
/// </summary>
public static class Scene
{
	// A settings URL turns the remote settings on; setUp may change the scene before Awake runs.
	public static AdsManager Build(string strUrl, Action<AdsManager> setUp = null)
	{
		Screen.width = 1080;
		Screen.height = 1920;
		EngineHost.fDensity = 3f;
		EngineHost.fXdpi = 441f;
		EngineHost.fYdpi = 441f;
		Application.systemLanguage = SystemLanguage.Japanese;
		// LoadScene calls the closure before it returns, so gcAds is assigned by the time Build
		// returns it.
		AdsManager gcAds = null;
		EngineHost.LoadScene(() => {
			GameObject goGame = new GameObject("GameManager");
			// FindGameObjectWithTag finds this object by this tag.
			goGame.tag = "GameManager";
			goGame.AddComponent<GameManager>();
			FeverTimeManager gcFever = goGame.AddComponent<FeverTimeManager>();
			gcFever.goSuperFeverBtn = new GameObject("SuperFeverBtn");
			gcFever.goFeverBtn = new GameObject("FeverBtn");
			gcFever.goMoviePanel = new GameObject("MoviePanel");
			goGame.AddComponent<GameDataMng>();
			VideoReward gcReward = goGame.AddComponent<VideoReward>();

			GameObject goAds = new GameObject("AdsManager");
			gcAds = goAds.AddComponent<AdsManager>();
			AdsWWW gcWWW = goAds.AddComponent<AdsWWW>();
			// A null URL turns off both the remote settings and the AdsWWW debug log.
			gcAds.C_AdsWWWInfo.bUseWWW = strUrl != null;
			gcAds.C_AdsWWWInfo.URL = strUrl;
			gcWWW.bDebugLog = strUrl != null;

			gcAds.iBannerNumInspector = 2;
			gcAds.CArr_AdsBanner = new[] {
				Banner("AdsBanner1", AdsDataClass.enumAdsPosH.BOTTOM, 3, 1, 1001, "zucks-media-1"),
				Banner("AdsBanner2", AdsDataClass.enumAdsPosH.TOP, 1, 1, 1002, "zucks-media-2")
			};
			// Banner returns only the property wrapper, so the bottom banner's margin is reached
			// through its prefab's component.
			gcAds.CArr_AdsBanner[0].goAdsBanner.GetComponent<AdsManagerBanner>().C_AdsDataBanner.iMarginBottom = 120;

			gcAds.iIconNumInspector = 1;
			// Prefabs stay outside the scene, and adding components to them runs no Awake; only
			// clones made by Instantiate run Awake.
			GameObject goIcon = EngineHost.NewPrefab("AdsIcon");
			AdsDataClass.AdsDataIcon dataIcon = goIcon.AddComponent<AdsManagerIcon>().C_AdsDataIcon;
			dataIcon.iIconNum = 4;
			dataIcon.iMarginTop = 60;
			dataIcon.iPinchNum = 1;
			dataIcon.goNend = EngineHost.NewPrefab("NendAdIcon");
			dataIcon.goNend.AddComponent<NendAdIcon>();
			dataIcon.NendApiKey_Android = "nend-icon-key";
			dataIcon.NendSpotId_Android = 2001;
			gcAds.CArr_AdsIcon = new[] { new AdsDataClass.AdsPropertyIcon { goAdsIcon = goIcon } };

			gcAds.C_AdsInters.goAdsInters = EngineHost.NewPrefab("AdsInters");
			AdsDataClass.AdsDataInters dataInters = gcAds.C_AdsInters.goAdsInters.AddComponent<AdsManagerInters>().C_AdsDataInters;
			dataInters.iFrequency = 3;
			dataInters.iRateZucks = 1;
			dataInters.goNend = EngineHost.NewPrefab("NendAdInterstitial");
			dataInters.goNend.AddComponent<NendAdInterstitial>();
			dataInters.NendApiKey_Android = "nend-inters-key";
			// The interstitial spot id is given as a string, unlike the int spot ids of the
			// banners and the icon.
			dataInters.NendSpotId_Android = "3001";
			dataInters.goZucks = EngineHost.NewPrefab("ZucksAdInterstitial");
			dataInters.goZucks.AddComponent<ZucksAdStartShowInterstitial>();
			dataInters.ZucksMediaID_Android = "zucks-inters";

			gcAds.C_AdsWall.goAdsWall = EngineHost.NewPrefab("AdsWall");
			gcAds.C_AdsWall.goAdsWall.AddComponent<AdsManagerWall>().C_AdsDataWall.APApiKey = "ap-wall-key";

			gcAds.C_AdsVideo.goAdsVideo = EngineHost.NewPrefab("AdsVideo");
			AdsDataClass.AdsDataVideo dataVideo = gcAds.C_AdsVideo.goAdsVideo.AddComponent<AdsManagerVideo>().C_AdsDataVideo;
			dataVideo.C_VideoReward = gcReward;
			dataVideo.iRateUnity = 1;
			dataVideo.iRateAP = 1;
			dataVideo.UnityAdsGameId_Android = "1000001";
			dataVideo.APAppKey_Android = "ap-video-app-key";
			dataVideo.APTriggerKey_Android = "ap-trigger-key";
			dataVideo.APSecretKey_Android = "ap-secret-key";
			// setUp runs last inside the closure, so whatever it changes is in place before any
			// Awake.
			if (setUp != null) setUp(gcAds);
		});
		return gcAds;
	}

	/// <summary>
	/// Makes a banner prefab whose data holds its own Nend and Zucks child prefabs, with the rates
	/// stored as given: 3 and 1 for the bottom banner, 1 and 1 for the top one.
	/// </summary>
	static AdsDataClass.AdsPropertyBanner Banner(string name, AdsDataClass.enumAdsPosH E_AdsPosH, int iRateNend, int iRateZucks, int iNendSpotId, string strZucksMediaId)
	{
		GameObject goBanner = EngineHost.NewPrefab(name);
		AdsDataClass.AdsDataBanner data = goBanner.AddComponent<AdsManagerBanner>().C_AdsDataBanner;
		data.E_AdsPosH = E_AdsPosH;
		data.iPinchNum = 1;
		data.iRateNend = iRateNend;
		data.iRateZucks = iRateZucks;
		data.goNend = EngineHost.NewPrefab("NendAdBanner");
		data.goNend.AddComponent<NendAdBanner>();
		data.NendApiKey_Android = "nend-banner-key";
		data.NendSpotId_Android = iNendSpotId;
		data.goZucks = EngineHost.NewPrefab("ZucksAdBanner");
		data.goZucks.AddComponent<ZucksAdStartShowRelativeBanner>();
		data.ZucksMediaID_Android = strZucksMediaId;
		return new AdsDataClass.AdsPropertyBanner { goAdsBanner = goBanner };
	}
}

public static class Program
{
	/// <summary>
	/// With 0.1 s frames, "wait 5" runs 50 frames, because Run stops once the clock is within 1e-4
	/// of the end.
	/// </summary>
	const float fFrameTime = 0.1f;

	public static void Main(string[] args)
	{
		// Reset clears only the in-memory PlayerPrefs cache, so values saved to this folder carry
		// over to the next run.
		EngineHost.Reset(Path.Combine(Path.GetTempPath(), "AdsExample"));
		AdsManager gcAds = Scene.Build(args.Length > 0 ? args[0] : null);
		EngineHost.Frame(fFrameTime);
		string strLine;
		while ((strLine = Console.ReadLine()) != null)
		{
			// Runs of spaces give no empty words, and a blank line is skipped without running a
			// frame.
			string[] strArrWord = strLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (strArrWord.Length == 0) continue;
			Console.WriteLine("> " + strLine);
			try
			{
				Run(gcAds, strArrWord[0], strArrWord.Skip(1).ToArray());
			}
			catch (Exception e)
			{
				// Reflection's Invoke wraps the method's exception, so the inner one's message is
				// printed when there is one.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
			EngineHost.Frame(fFrameTime);
			// Clearing after the frame makes "key Escape" hold for exactly one frame.
			EngineHost.C_KeysHeld.Clear();
		}
	}

	// "key Escape" holds a key for the next frame, "wait 5" runs five seconds of frames; any other word
	// is a public AdsManager method (string[] methods get the words as their array) or field.
	static void Run(AdsManager gcAds, string strCommand, string[] strArrArg)
	{
		if (strCommand == "key")
		{
			// An unknown key name or a missing word throws, and Main prints it.
			EngineHost.C_KeysHeld.Add(Enum.Parse<KeyCode>(strArrArg[0]));
			return;
		}
		if (strCommand == "wait")
		{
			// InvariantCulture parses "0.5" the same whatever the machine's locale.
			EngineHost.Run(float.Parse(strArrArg[0], CultureInfo.InvariantCulture), fFrameTime);
			return;
		}
		// Fields are looked up first and by exact, case-sensitive name, so a field shadows a
		// method of the same name.
		FieldInfo field = typeof(AdsManager).GetField(strCommand);
		if (field != null)
		{
			field.SetValue(gcAds, Convert.ChangeType(strArrArg[0], field.FieldType, CultureInfo.InvariantCulture));
			return;
		}
		MethodInfo method = typeof(AdsManager).GetMethod(strCommand);
		// The DeclaringType check rejects inherited methods such as Invoke or GetComponent.
		if (method == null || method.DeclaringType != typeof(AdsManager)) throw new ArgumentException("unknown command " + strCommand);
		ParameterInfo[] arrParam = method.GetParameters();
		// A lone string[] parameter gets all the words; otherwise word i is converted to parameter
		// i, extra words are ignored and missing ones take the default, so "M 2" for (int a, bool
		// b = false) passes 2 and false.
		object[] arrArg = arrParam.Length == 1 && arrParam[0].ParameterType == typeof(string[])
			? new object[] { strArrArg }
			: arrParam.Select((param, i) => i < strArrArg.Length ? Convert.ChangeType(strArrArg[i], param.ParameterType, CultureInfo.InvariantCulture) : param.DefaultValue).ToArray();
		method.Invoke(gcAds, arrArg);
	}
}
