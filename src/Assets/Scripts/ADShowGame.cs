/*
 * Unless "NoAds" is "Yes", this shows a bottom banner and preloads an interstitial at start. Once
 * the stored "SnowAD" value reaches 6, it rebuilds the banner, shows the interstitial and resets
 * the counter. The close handlers destroy the closed ad and load a fresh one, so an ad is ready
 * for the next show.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class ADShowGame : MonoBehaviour
{
    private string IDapp = "ADMOB_APP_ID_PLACEHOLDER";
    private string IDStatic = "ADMOB_INTERSTITIAL_UNIT_ID_PLACEHOLDER";
    private string IDBanner = "ADMOB_BANNER_UNIT_ID_PLACEHOLDER";
    private InterstitialAd ADStatic;
    public BannerView ADBanners;

    void Start()
    {
        GoogleMobileAds.Api.MobileAds.Initialize(IDapp);
        if (PlayerPrefs.GetString("NoAds") != "Yes") {
            ADSnowBanner();
            ADRequestStatic();
        }

    }
    private void FixedUpdate() {
        // FixedUpdate runs every physics step, so this reads prefs constantly. Writing 0 right
        // after showing stops the same threshold from firing again on the next step.
        if (PlayerPrefs.GetInt("SnowAD") >= 6 && PlayerPrefs.GetString("NoAds") != "Yes") {
            ADSnowBanner();
            ShowStatic();
            PlayerPrefs.SetInt("SnowAD", 0);
        }
    }

    public void ShowStatic()
    {
            ADStatic.Show();
    }
    private void ADRequestStatic()
    {
            ADStatic = new InterstitialAd(IDStatic);
            ADStatic.OnAdClosed += HandleOnAdClosed;
            AdRequest request = new AdRequest.Builder().Build();
            ADStatic.LoadAd(request);
    }
    private void ADSnowBanner()
    {
            ADBanners = new BannerView(IDBanner, AdSize.IABBanner, AdPosition.Bottom);
            ADBanners.OnAdClosed += HandleOnAdClosed1;
            AdRequest request = new AdRequest.Builder().Build();
            ADBanners.LoadAd(request);
    }

    /// <summary>
    /// The closed interstitial is destroyed and replaced by a newly loaded one, with its own close
    /// subscription.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
            ADStatic.Destroy();
            ADRequestStatic();
    }
    public void HandleOnAdClosed1(object sender, EventArgs args)
    {
            ADBanners.Destroy();
            ADSnowBanner();
    }
}
