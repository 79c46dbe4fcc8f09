// Stand-in for the Nend ad SDK's Unity plug-in: the banner, icon and interstitial components. It is not
// the SDK: nothing is drawn or fetched, and each call logs what would be shown and where.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace NendUnityPlugin.Common
{
	/// <summary>
	/// The ad components only log: Show and Hide print Describe's text, which each subclass extends
	/// before the shared spot, key, gravity and margin. The interstitial remembers the spot ids
	/// passed to Load and refuses any other id in Show, raising AdLoaded and AdShown inside the
	/// call when they have handlers.
	/// </summary>
	public enum Gravity
	{
		LEFT,
		TOP,
		RIGHT,
		BOTTOM,
		CENTER_HORIZONTAL,
		CENTER_VERTICAL
	}

	public enum Orientation
	{
		PORTRAIT
	}
}

namespace NendUnityPlugin.AD
{
	using NendUnityPlugin.Common;

	public class NendAd : MonoBehaviour
	{
		[Serializable]
		public class Margin
		{
			public float left;
			public float top;
			public float right;
			public float bottom;

			public override string ToString()
			{
				return string.Format(CultureInfo.InvariantCulture, "top {0} bottom {1} left {2} right {3}", top, bottom, left, right);
			}
		}

		[Serializable]
		public class PlatformAccount
		{
			public string apiKey;
			public int spotID;
		}

		[Serializable]
		public class Account
		{
			public PlatformAccount android = new PlatformAccount();
			public PlatformAccount iOS = new PlatformAccount();
		}

		public Account account = new Account();
		public Gravity[] gravity = new Gravity[0];
		public Margin margin = new Margin();
		public bool automaticDisplay = true;
		public bool outputLog;

		public void Show()
		{
			Debug.Log("[Nend] show " + Describe());
		}

		public void Hide()
		{
			Debug.Log("[Nend] hide " + Describe());
		}

		protected virtual string Describe()
		{
			return "spot " + account.android.spotID + " key " + account.android.apiKey + ", gravity " + string.Join(" ", gravity) + ", margin " + margin;
		}
	}

	public class NendAdBanner : NendAd
	{
		public enum BannerSize
		{
			SP
		}

		public BannerSize size;

		protected override string Describe()
		{
			return "banner " + size + " " + base.Describe();
		}
	}

	public class NendAdIcon : NendAd
	{
		[Serializable]
		public class Icon
		{
			public int size;
			public bool spaceEnabled;
			public bool titleVisible;
			public string titleColor;
			public Gravity[] gravity;
			public NendAd.Margin margin;
		}

		public Orientation orientation;
		public Icon[] icon = new Icon[0];

		protected override string Describe()
		{
			List<string> C_Icons = new List<string>();
			foreach (Icon gcIcon in icon) C_Icons.Add(gcIcon.size + " (" + gcIcon.margin + ")");
			return icon.Length + " icons " + base.Describe() + ", icons: " + string.Join("; ", C_Icons);
		}
	}

	public class NendAdInterstitialLoadEventArgs : EventArgs
	{
	}

	public class NendAdInterstitialShowEventArgs : EventArgs
	{
	}

	public class NendAdInterstitialClickEventArgs : EventArgs
	{
	}

	// Shows only a spot that was loaded. Nobody taps here, so AdClicked never fires.
	public class NendAdInterstitial : MonoBehaviour
	{
		public static NendAdInterstitial Instance { get; private set; }

		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
		public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
		public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;

		HashSet<string> C_LoadedSpots = new HashSet<string>();

		void Awake()
		{
			Instance = this;
		}

		public void Load(string apiKey, string spotId)
		{
			Debug.Log("[Nend] interstitial load spot " + spotId + " key " + apiKey);
			C_LoadedSpots.Add(spotId);
			if (AdLoaded != null) AdLoaded(this, new NendAdInterstitialLoadEventArgs());
		}

		public void Show(string spotId)
		{
			if (!C_LoadedSpots.Contains(spotId))
			{
				Debug.Log("[Nend] interstitial not loaded: spot " + spotId);
				return;
			}
			Debug.Log("[Nend] interstitial show spot " + spotId);
			if (AdShown != null) AdShown(this, new NendAdInterstitialShowEventArgs());
		}
	}
}
