// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass) with just the calls in
// AdsManager: the display metrics come from Screen and from the device values that EngineHost holds.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		Dictionary<string, object> C_Fields = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public T Get<T>(string fieldName)
		{
			return (T)C_Fields[fieldName];
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(fieldName);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject(methodName);
		}

		// getMetrics fills the DisplayMetrics object that it is given.
		public void Call(string methodName, params object[] args)
		{
			if (methodName != "getMetrics") return;
			Dictionary<string, object> C_Metrics = ((AndroidJavaObject)args[0]).C_Fields;
			C_Metrics["widthPixels"] = Screen.width;
			C_Metrics["heightPixels"] = Screen.height;
			C_Metrics["density"] = EngineHost.fDensity;
			C_Metrics["xdpi"] = EngineHost.fXdpi;
			C_Metrics["ydpi"] = EngineHost.fYdpi;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
