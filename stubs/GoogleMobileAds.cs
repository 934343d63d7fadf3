// Stand-in for the Google Mobile Ads banner: not the ad service. A banner keeps what it was made
// with and whether it is shown; LoadAd serves nothing.
namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public class AdSize
	{
		public int Width, Height;
		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public string AdUnitId;
		public AdSize Size;
		public AdPosition Position;
		public bool Shown = true;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			AdUnitId = adUnitId;
			Size = size;
			Position = position;
		}

		public void LoadAd(AdRequest request) { }
		public void Show() { Shown = true; }
		public void Hide() { Shown = false; }
	}
}
