// Stand-in for the Google Mobile Ads plugin: no network, a requested ad is loaded at once, and
// showing it prints one line instead of an ad.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd (string adUnitId) { }

		public void LoadAd (AdRequest request) { loaded = true; }

		public bool IsLoaded () { return loaded; }

		// An interstitial is shown once; the next one needs a new request.
		public void Show ()
		{
			loaded = false;
			Console.WriteLine ("interstitial ad shown");
			if (AdClosed != null)
				AdClosed (this, EventArgs.Empty);
		}
	}
}
