using GoogleMobileAds.Api;
using UnityEngine; 
using System.Collections;

public class GoogleAdsManager : MonoBehaviour
{
	private static GoogleAdsManager googleAdsMangerInstance;

	public GoogleAdsManager(){

		
		
	}

	
	BannerView bannerView;
	InterstitialAd interstitial;
	
	private int adCounter = 0;
	private int adDisplayRatio = 3;

	public bool isShowTimerBanner = false;
	public bool isShowTimerInterstitial = false;

	#region Getters and setters


	public static GoogleAdsManager Instance{

		get{

			return googleAdsMangerInstance;
		}
	}

			public bool IsEnableAdvertisement {
				get {
						if (!PlayerPrefs.HasKey ("noAds_management")) {

								PlayerPrefs.SetInt ("noAds_management", 1);
						}

						if (PlayerPrefs.GetInt ("noAds_management") == 1) {

								return true;
						}

						return false;
				}
				set {

						if (value) {

								PlayerPrefs.SetInt ("noAds_management", 1);
		
						} else {

								PlayerPrefs.SetInt ("noAds_management", 0);
			HideBannerView();


						}
				}
		}

	public int AdDisplayRatio {

		get{ return adDisplayRatio;}
		set{ adDisplayRatio = value;}
	}

	public int AdCounter {

		get{ return adCounter;}
		set{ adCounter = value;}
	}

	public bool IsShowTimerAd {

		get{ return isShowTimerBanner;}
		set{ 
			if(!value){
				HideBannerView();
			}
			isShowTimerBanner = value;}
	}

	#endregion
	// Use this for initialization
	void Awake () {
		

		googleAdsMangerInstance = this;
	}


	void Start () {

		StartCoroutine (RequestNewBannerInTime (120));
	
		// Initialize an InterstitialAd.
		RequestInterstitial ();
		StartCoroutine (ShowNewInterstitialInTime (120, 150));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region Banner Methods

	public void ShowBannerView(){

		if(IsEnableAdvertisement && bannerView != null)
		       bannerView.Show();
	}

	public void HideBannerView(){
		if (bannerView != null) {

						bannerView.Hide ();
				}
	}
	
	public void DestroyBanner(){
		if (bannerView != null) {

						bannerView.Destroy ();
				}
	}
	
	public void RequestBanner(AdSize adSize, AdPosition adPos)
	{
		if(IsEnableAdvertisement){


			#if UNITY_ANDROID
			string adUnitId = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
			#elif UNITY_IPHONE
			string adUnitId = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE";
			#else
			string adUnitId = "unexpected_platform";
			#endif
			
			// Create a banner of the given size at the given position.
			bannerView = new BannerView(adUnitId, adSize, adPos);


		
			// Called when an ad request has successfully loaded.
			bannerView.AdLoaded += HandleAdLoaded;
			// Called when an ad request failed to load.
			bannerView.AdFailedToLoad += HandleAdFailedToLoad;
			// Called when an ad is clicked.
			bannerView.AdOpened += HandleAdOpened;
			// Called when the user returned from the app after an ad click.
			bannerView.AdClosing += HandleAdClosing;
			// Called when the ad click caused the user to leave the application.
			bannerView.AdClosed += HandleAdClosed;
			// Called when the ad click caused the user to leave the application.
			bannerView.AdLeftApplication += HandleAdLeftApplication;

			// Load a banner ad.
			bannerView.LoadAd(createAdRequest());

			// Show
			bannerView.Show();

		}
	}
	
	#endregion
	
	#region Interstitial Methods
	
	public void RequestInterstitial()
	{
		if(IsEnableAdvertisement){
			#if UNITY_ANDROID
			string adUnitId = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";
			#elif UNITY_IPHONE
			string adUnitId = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE";
			#else
			string adUnitId = "unexpected_platform";
			#endif

	
			if (interstitial != null) {
				interstitial.Destroy();
			}

			// Initialize an InterstitialAd.
			interstitial = new InterstitialAd(adUnitId);

			// Called when an ad request has successfully loaded.
			interstitial.AdLoaded += HandleInterstitialLoaded;
			// Called when an ad request failed to load.
			interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
			// Called when an ad is shown.
			interstitial.AdOpened += HandleInterstitialOpened;
			// Called when the user returned from the app after an ad click.
			interstitial.AdClosing += HandleInterstitialClosing;
			// Called when the interstitial ad is closed.
			interstitial.AdClosed += HandleInterstitialClosed;
			// Called when the ad click caused the user to leave the application.
			interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
	
			// Load an interstitial ad.
			interstitial.LoadAd(createAdRequest());
		}
	}
	
	// Returns a plain ad request.
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
		
	}
	
	public void ShowInterstitial()
	{
		if(IsEnableAdvertisement){

			if (interstitial != null && interstitial.IsLoaded()) {
				
				adCounter++;
				
				if(adCounter == adDisplayRatio ){
					
					adCounter = 0;
					
					interstitial.Show();
				}
				
			} else {

				print("Interstitial is not ready yet.");
				RequestInterstitial();
			}

		}
	}

	IEnumerator RequestNewBannerInTime(float t){

		while (true) {

			if(isShowTimerBanner){


				HideBannerView();

				DestroyBanner();
				
				RequestBanner(AdSize.Banner, AdPosition.Bottom);
			}
			yield return new WaitForSeconds(t);
		}
	}

	IEnumerator ShowNewInterstitialInTime(float minTime, float maxTime){

		while (true) {


			if(isShowTimerInterstitial){

			float t = Random.Range(minTime, maxTime);
				
				yield return new WaitForSeconds(t);

			if(IsEnableAdvertisement){

			if (interstitial != null && interstitial.IsLoaded()) {

				interstitial.Show();

					Debug.Log("interstitial loaded");
			} else {
				
					print("Interstitial is not ready yet.");
					RequestInterstitial();
				}
				
			}
			}

			yield return 0;
		}
	}

	#endregion
	
	#region banner callback handlers
	
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, System.EventArgs args)
	{
		
		print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	
	#endregion
	
	#region Interstitial callback handlers
	
	public  	void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		
		RequestInterstitial ();

	}
	
	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
	
	#endregion
}
