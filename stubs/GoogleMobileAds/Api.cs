// Stand-in for the AdMob plug-in (GoogleMobileAds.Api), an ad service: a request loads the ad at once
// and showing it only logs its ad unit. Nothing leaves the machine.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }
	public enum Gender { Male }
	public class AdSize { public static readonly AdSize Banner = new AdSize(); }
	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

	public class AdRequest
	{
		public const string TestDeviceSimulator = "Simulator";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	// What a banner and an interstitial share.
	public class Ad
	{
		protected readonly string adUnitId;
		protected bool loaded;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		protected Ad(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The real plug-in raises AdOpened when the ad appears, and AdClosing and AdClosed only
		/// once the user closes it. This stub raises all three at once, inside Show.
		/// </summary>
		protected void Open()
		{
			Debug.Log("Ad shown: " + adUnitId);
			loaded = false;
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { }
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base(adUnitId) { }
		public bool IsLoaded() { return loaded; }
		public void Show() { Open(); }
		public void Destroy() { loaded = false; }
	}
}
