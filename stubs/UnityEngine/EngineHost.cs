// Stand-in for the part of the Unity engine that hosts the scripts: scene loading, prefabs, the frame loop
// (Start, Update, due Invokes, coroutines, OnGUI), the device values and the log. It is not part of
// Unity's API; the example and the tests drive the scripts through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal const double dEpsilon = 1e-4;
		internal static List<GameObject> C_Scene = new List<GameObject>();
		internal static double dTime;
		internal static int iFrameCount;
		static List<Component> C_PendingAwake;

		// Device values that the Android bridge reports.
		public static float fDensity = 1f;
		public static float fXdpi = 160f;
		public static float fYdpi = 160f;
		public static HashSet<KeyCode> C_KeysHeld = new HashSet<KeyCode>();
		public static List<string> C_Log = new List<string>();
		public static string strLoadedLevel;
		public static string strFolder = Path.Combine(Path.GetTempPath(), "AdsEngineHost");

		// Destroys every object, sets the clock to 0 and points PlayerPrefs and the cache at a folder.
		public static void Reset(string strDataFolder)
		{
			foreach (GameObject go in C_Scene.ToArray()) Object.Destroy(go);
			dTime = 0;
			iFrameCount = 0;
			C_KeysHeld.Clear();
			C_Log.Clear();
			strLoadedLevel = null;
			strFolder = strDataFolder;
			Directory.CreateDirectory(strFolder);
			PlayerPrefs.C_Values = null;
		}

		// A prefab: an object outside the scene, which gets no messages until it is instantiated.
		public static GameObject NewPrefab(string name)
		{
			return new GameObject(name, true);
		}

		// Builds a scene as a scene file would: Awake runs on every component once all are set up.
		public static void LoadScene(Action build)
		{
			C_PendingAwake = new List<Component>();
			build();
			List<Component> C_Awake = C_PendingAwake;
			C_PendingAwake = null;
			foreach (Component gc in C_Awake) Send(gc, "Awake");
		}

		internal static void Awake(Component gc)
		{
			if (C_PendingAwake != null) C_PendingAwake.Add(gc);
			else Send(gc, "Awake");
		}

		public static void Frame(float fDeltaTime)
		{
			iFrameCount++;
			dTime += fDeltaTime;
			List<MonoBehaviour> C_Behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in C_Scene.ToArray())
			{
				foreach (Component gc in go.C_Components) if (gc is MonoBehaviour) C_Behaviours.Add((MonoBehaviour)gc);
			}
			foreach (MonoBehaviour gc in C_Behaviours)
			{
				if (!gc.bStarted && !gc.bDestroyed)
				{
					gc.bStarted = true;
					Send(gc, "Start");
				}
			}
			foreach (MonoBehaviour gc in C_Behaviours) Send(gc, "Update");
			foreach (MonoBehaviour gc in C_Behaviours)
			{
				foreach (KeyValuePair<string, double> pair in gc.C_Invokes.ToArray())
				{
					if (pair.Value <= dTime + dEpsilon && gc.C_Invokes.Remove(pair)) Send(gc, pair.Key);
				}
			}
			foreach (MonoBehaviour gc in C_Behaviours)
			{
				foreach (Coroutine co in gc.C_Coroutines.ToArray())
				{
					if (!gc.bDestroyed && !co.bDone && co.Ready()) co.Step();
				}
				gc.C_Coroutines.RemoveAll(co => co.bDone);
			}
			foreach (MonoBehaviour gc in C_Behaviours) Send(gc, "OnGUI");
		}

		// Runs frames of fDeltaTime until fSeconds have passed on the clock.
		public static void Run(float fSeconds, float fDeltaTime)
		{
			double dEnd = dTime + fSeconds;
			while (dTime + dEpsilon < dEnd) Frame(fDeltaTime);
		}

		// Calls a method without arguments by name, private ones too; as in Unity, an exception is logged.
		internal static object Send(Object target, string strMethod)
		{
			if (target.bDestroyed) return null;
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(strMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method == null) continue;
				try
				{
					return method.Invoke(target, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.Log("Exception in " + type.Name + "." + strMethod + ": " + e.InnerException);
					return null;
				}
			}
			return null;
		}
	}
}
