/*
 * Declares the state of a singleton Unity component built on Google Mobile Ads, covering rewarded,
 * interstitial and banner formats: a test and a live ad unit id per format, one ad object and one
 * coroutine handle per format, and events for load, show, close and reward outcomes.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

namespace LorraVia.Bundles.Internal
{
	public class AdsHandler : SingletonMonoBehavior<AdsHandler>
	{
		private const string SDK_NAME = "Admob";

		private string rewardTestId;

		private string interTestId;

		private string bannerTestId;

		private string rewardId;

		private string interId;

		private string bannerId;

		private bool isInitSuccess;

		private bool isWaitShowBanner;

		/// <summary>
		/// No initializer, so this stays null until assigned.
		/// </summary>
		private List<WaitRequest> waitRequestList;

		/// <summary>
		/// Coroutine handles default to null.
		/// </summary>
		private Coroutine CoLoadReward;

		private Coroutine CoLoadInter;

		private Coroutine CoLoadBanner;

		private RewardedAd rewardedAd;

		private InterstitialAd interAd;

		private BannerView bannerAD;

		/// <summary>
		/// An event with no subscribers is null, so raising it needs a null check.
		/// </summary>
		public event Action OnADInitEvent;

		public event Action OnInterLoadFailEvent;

		public event Action OnInterLoadSucceedEvent;

		public event Action OnInterShownEvent;

		public event Action OnInterSucceedShownEvent;

		public event Action OnInterFailedToShowEvent;

		public event Action OnInterCloseEvent;

		public event Action OnRVLoadSucceedEvent;

		public event Action OnRVLoadFailedEvent;

		public event Action OnRVShownEvent;

		public event Action OnRVCloseEvent;

		public event Action OnRVRewardUserEvent;

		public event Action OnRVFailedToShowEvent;

		public event Action OnBannerLoadSucceedEvent;

		public event Action OnBannerLoadFailEvent;

		public event Action OnBannerClickEvent;

		public event Action OnBannerShownEvent;

		public event Action OnBannerCloseEvent;

		/// <summary>
		/// Only this class can change it.
		/// </summary>
		public bool IsBannerLoad { get; private set; }
	}
}
