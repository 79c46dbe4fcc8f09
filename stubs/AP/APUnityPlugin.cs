// Stand-in for the AP ad network's Unity plug-in (offer wall and rewarded video). It is not the plug-in:
// nothing is shown or fetched. As with the real one, a callback reaches the scripts only through the
// GameObject whose name the settings give as its callback object; when no object has that name, no
// callback arrives.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Every reply here runs at once, inside the call. InitVideoAdd sets the shared flag from whether
/// an app key was given, and PrepareAdDelegate succeeds only after that flag is set. LoadTrigger's
/// JSON reply is read back through parseObjectToDictionary and the get methods, which give an empty
/// string for a missing key. IsFirstTimeInToday keeps a day count in PlayerPrefs and saves it on
/// every call.
/// </summary>
public class APUnityPluginSetting
{
	public const string AndroidAppKey = "AndroidAppKey";
	public const string onStatusArea = "onStatusArea";
	public const string orientation = "orientation";
	public const string isClose = "isClose";
	public const string AndroidVideoAdAppKey = "AndroidVideoAdAppKey";
	public const string AndroidVideoAdTriggerKey = "AndroidVideoAdTriggerKey";
	public const string AndroidVideoAdSecretKey = "AndroidVideoAdSecretKey";
	public const string AndroidVideoAdCreativeId = "AndroidVideoAdCreativeId";
	public const string AndroidVideoAdUserId = "AndroidVideoAdUserId";
	public const string isReceiveEndcardEventNotification = "isReceiveEndcardEventNotification";
	public const string callbackInitVideoAdObject = "callbackInitVideoAdObject";
	public const string callbackPrepareAdDelegateObject = "callbackPrepareAdDelegateObject";
	public const string callbackLoadTriggerObject = "callbackLoadTriggerObject";
	public const string callbackOnTriggerClickObject = "callbackOnTriggerClickObject";

	Dictionary<string, object> C_Params = new Dictionary<string, object>();

	public void setParam(string key, object value)
	{
		C_Params[key] = value;
	}

	internal string Get(string key)
	{
		object value;
		return C_Params.TryGetValue(key, out value) && value != null ? value.ToString() : string.Empty;
	}
}

public static class APUnityPlugin
{
	static bool bVideoInit;
	static System.Random C_Random = new System.Random();

	// True on the first call of a day on this device.
	public static bool IsFirstTimeInToday()
	{
		int iToday = (int)(DateTime.Today - new DateTime(2000, 1, 1)).TotalDays;
		bool bFirst = PlayerPrefs.GetInt("APUnityPlugin.LastDay", 0) != iToday;
		PlayerPrefs.SetInt("APUnityPlugin.LastDay", iToday);
		PlayerPrefs.Save();
		return bFirst;
	}

	public static void SendUUID()
	{
		Debug.Log("[AP] UUID sent");
	}

	public static void show(APUnityPluginSetting parameters)
	{
		Debug.Log("[AP] offer wall shown for app key " + parameters.Get(APUnityPluginSetting.AndroidAppKey));
	}

	public static void InitVideoAdd(APUnityPluginSetting setting, Action success, Action<string> failure)
	{
		string strAppKey = setting.Get(APUnityPluginSetting.AndroidVideoAdAppKey);
		bVideoInit = strAppKey != string.Empty;
		Reply(setting, APUnityPluginSetting.callbackInitVideoAdObject, () => {
			if (bVideoInit) success();
			else failure("no app key");
		});
	}

	public static void PrepareAdDelegate(APUnityPluginSetting setting, Action success, Action<string> failure)
	{
		Reply(setting, APUnityPluginSetting.callbackPrepareAdDelegateObject, () => {
			if (bVideoInit) success();
			else failure("not initialized");
		});
	}

	// The reply is built from the trigger key it was given.
	public static void LoadTrigger(APUnityPluginSetting setting, Action<string> success, Action<string> failure)
	{
		string strKey = setting.Get(APUnityPluginSetting.AndroidVideoAdTriggerKey);
		Reply(setting, APUnityPluginSetting.callbackLoadTriggerObject, () => {
			if (strKey == string.Empty)
			{
				failure("no trigger key");
				return;
			}
			Dictionary<string, string> C_Reply = new Dictionary<string, string>();
			C_Reply["triggerUrl"] = "trigger/" + strKey + ".png";
			C_Reply["triggerKey"] = strKey;
			C_Reply["creativeId"] = "creative-" + strKey;
			success(JsonMapper.ToJson(C_Reply));
		});
	}

	public static void OnTriggerClick(APUnityPluginSetting parameters, Action<string> playSuccess, Action<string> playFailure, Action endcardClose, Action<string> endcardFailure)
	{
		string strCreativeId = parameters.Get(APUnityPluginSetting.AndroidVideoAdCreativeId);
		Reply(parameters, APUnityPluginSetting.callbackOnTriggerClickObject, () => {
			if (strCreativeId == string.Empty)
			{
				playFailure("no creative");
				return;
			}
			Debug.Log("[AP] video " + strCreativeId + " played for user " + parameters.Get(APUnityPluginSetting.AndroidVideoAdUserId));
			playSuccess("{\"creativeId\":\"" + strCreativeId + "\"}");
		});
	}

	public static Dictionary<string, string> parseObjectToDictionary(string text)
	{
		return JsonMapper.ToObject<Dictionary<string, string>>(text);
	}

	public static string getTriggerUrl(Dictionary<string, string> hashData)
	{
		return Value(hashData, "triggerUrl");
	}

	public static string getTriggerKey(Dictionary<string, string> hashData)
	{
		return Value(hashData, "triggerKey");
	}

	public static string getCreativeId(Dictionary<string, string> hashData)
	{
		return Value(hashData, "creativeId");
	}

	public static string CreateRegisteredUserId(int length)
	{
		const string strChars = "abcdefghijklmnopqrstuvwxyz0123456789";
		char[] chArr = new char[length];
		for (int i = 0; i < length; i++) chArr[i] = strChars[C_Random.Next(strChars.Length)];
		return new string(chArr);
	}

	static string Value(Dictionary<string, string> hashData, string key)
	{
		string value;
		return hashData.TryGetValue(key, out value) ? value : string.Empty;
	}

	static void Reply(APUnityPluginSetting setting, string strObjectKey, Action reply)
	{
		string strObject = setting.Get(strObjectKey);
		if (GameObject.Find(strObject) != null) reply();
		else Debug.Log("[AP] no callback: no object named " + strObject);
	}
}
