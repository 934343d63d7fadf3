/*
 * Keeps a single ad object alive across scene loads and, on start, builds a hidden 360x50 top
 * banner and loads an ad into it, exposed through a static field.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;


public class AdmobScript : MonoBehaviour
{
    public string AdmobID;
	/// <summary>
	/// Counts every instance that has run Awake, so only the first one (index 0) is kept and later
	/// copies destroy themselves.
	/// </summary>
	private static int count = 0;
    private int index = 0;

    public static BannerView bannerView = null;

    void Awake() {
        index = count;
        count++;

        if (index == 0) {
            DontDestroyOnLoad(this.gameObject);
        } else {
            Destroy(this.gameObject);
        }
    }
    void Start()
    {
		AdSize adSize = new AdSize(360,50);
		bannerView = new BannerView (AdmobID, adSize, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd (request);
		bannerView.Hide();
    }
    // Update is called once per frame
    void Update()
    {

    }
    
}
