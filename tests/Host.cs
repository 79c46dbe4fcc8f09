/*
 * Test helpers that give each test a fresh EngineHost in a new temporary folder named by a GUID,
 * build the example scene, run frames and count log lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Starts each test on a fresh engine and folder, with the example's scene.
static class Host
{
	/// <summary>
	/// Simulated frame length in seconds, passed to EngineHost on every Run.
	/// </summary>
	public const float fFrame = 0.1f;

	public static readonly string strServerUrl = new Uri(Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/server/"))).AbsoluteUri;

	public static AdsManager Start(string strUrl = null, Action<AdsManager> setUp = null)
	{
		EngineHost.Reset(Path.Combine(Path.GetTempPath(), "AdsTests", Guid.NewGuid().ToString("N")));
		return Scene.Build(strUrl, setUp);
	}

	public static void Run(float fSeconds)
	{
		EngineHost.Run(fSeconds, fFrame);
	}

	public static int Count(string strPrefix)
	{
		// Matches by prefix, so a short prefix also counts every longer line that starts with it.
		return EngineHost.C_Log.Count(strLine => strLine.StartsWith(strPrefix));
	}
}
