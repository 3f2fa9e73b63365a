/*
 * Loads and shows AdMob banner and interstitial ads through one shared instance that is created on
 * first access. LoadBanner builds a bottom smart banner, requests an ad tagged with the keyword
 * "game", and hooks the load events so the banner shows itself once an ad arrives. ShowBanner and
 * HideBanner only act once a banner exists. Showinterstitial shows a loaded interstitial and
 * immediately requests a replacement. If no interstitial was ever created, it creates one and
 * starts loading it without showing anything. Every load call overwrites the shared request field.
 */
using UnityEngine;


using GoogleMobileAds.Api;


public class AdmobManager {
    BannerView bannerAd;
    InterstitialAd interstitialAd;
    AdRequest request;

    string bannerAdID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
    string interstitialAdID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";

    static AdmobManager instance = null;

    public static AdmobManager Instance {
        get {
            if ( instance == null ) {
                instance = new AdmobManager();
            }
            return instance;
        }
    }

    void Init() {
        LoadInterstitial();
        LoadBanner();
    }

    public void LoadInterstitial() {
        interstitialAd = new InterstitialAd( interstitialAdID );
        if ( interstitialAd == null )
            return;

        request = new AdRequest.Builder().AddKeyword( "game" ).Build();
        if ( request == null )
            return;

        interstitialAd.LoadAd( request );
    }

    public void LoadBanner() {

        bannerAd = new BannerView( bannerAdID,
                                          AdSize.SmartBanner,
                                          AdPosition.Bottom );
        if ( bannerAd == null )
            return;

        request = new AdRequest.Builder().AddKeyword( "game" ).Build();
        if ( request == null )
            return;

        bannerAd.LoadAd( request );

        // Removing the handler before adding it keeps it from being attached twice to this view.
        bannerAd.AdLoaded -= OnAdLoaded;
        bannerAd.AdLoaded += OnAdLoaded;

        bannerAd.AdFailedToLoad -= OnAdFailedToLoad;
        bannerAd.AdFailedToLoad += OnAdFailedToLoad;
    }

    public void ShowBanner() {
        if ( bannerAd != null ) {
            bannerAd.Show();
        }
    }
    public void HideBanner() {
        if ( bannerAd != null ) {
            bannerAd.Hide();
        }
    }

    /// <summary>
    /// 중간 광고(페이스북식 광고) 출력
    /// </summary>
    public void Showinterstitial() {
        // When no interstitial exists yet, this call only starts loading one, so the first call
        // shows nothing. Unlike LoadInterstitial, this request carries no keyword.
        if ( interstitialAd == null ) {
            interstitialAd = new InterstitialAd( interstitialAdID );
            request = new AdRequest.Builder().Build();
            interstitialAd.LoadAd( request );
        }
        else if ( interstitialAd.IsLoaded() ) {
            interstitialAd.Show();
            // A shown interstitial is used up, so the next one is loaded now.
            LoadInterstitial();
        }
    }

    void OnAdLoaded( object obj, System.EventArgs arg ) {
        bannerAd.Show();
    }

    void OnAdFailedToLoad( object obj, System.EventArgs arg ) {
    }
}
