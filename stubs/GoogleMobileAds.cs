// Stand-in for the Google Mobile Ads SDK: no ad service is reached. A load completes at once,
// and showing an ad prints a line and uses it up.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		private readonly string adUnitId;
		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("ad: loaded {0}", adUnitId);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			loaded = false;
			Console.WriteLine("ad: shown {0}", adUnitId);
		}
	}
}
