/*
 * Loads a rewarded video ad at start, then polls every two seconds and reveals and animates the
 * AADS prompt once an ad is loaded, the "Registration" pref is "Yes" and the prompt is not already
 * up. ShowReward plays the ad and starts loading the next one. When the ad's reward event fires,
 * coins are granted through Data.AddCoin and a watch counter in PlayerPrefs is raised. SnowAds is
 * the flag shared by the poll and ShowReward.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class ADShow : MonoBehaviour
{
    private string IDapp = "ADMOB_APP_ID_PLACEHOLDER";
    private string IDReward = "ADMOB_REWARD_UNIT_ID_PLACEHOLDER";
    private string IDBanner = "ADMOB_BANNER_UNIT_ID_PLACEHOLDER";
    private RewardBasedVideoAd ADReward;
    public GameObject AADS;
    public bool SnowAds;
    public bool GiveBonus;
    public BannerView ADBanners;


    void Start()
    {
        GoogleMobileAds.Api.MobileAds.Initialize(IDapp);
        ADReward = RewardBasedVideoAd.Instance;
        ADReward.OnAdRewarded += HandleRewardBasedVideoRewarded;
        ADRequestReward();
        InvokeRepeating("TimerAD", 1f, 2);
    }
    void TimerAD() {
            // SnowAds stays true until ShowReward clears it, so the prompt animation starts once
            // per loaded ad rather than on every two-second tick.
            if (ADReward.IsLoaded() && PlayerPrefs.GetString("Registration") == "Yes" && SnowAds == false) {

                SnowAds = true;
                AADS.SetActive(true);
                AADS.GetComponent<Animation>().Play("Reward1");
            }
    }

    public void ShowReward()
    {
        AADS.SetActive(false);
        ADReward.Show();
        SnowAds = false;
        // The next ad is requested right after showing, so TimerAD can raise the prompt again once
        // that load finishes.
        ADRequestReward();
        AADS.SetActive(false);
    }
    private void ADRequestReward()
    {
        AdRequest request = new AdRequest.Builder().Build();
        ADReward.LoadAd(request, IDReward);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (!GiveBonus) {
            GiveBonus = true;


            // Integer Random.Range excludes its upper bound, so BonusChance is 0–100, RandomCoin1
            // is 10–25 and RandomCoin2 is 1–2. Example: BonusChance 93, RandomCoin1 17 and
            // RandomCoin2 2 add 17 Coin1 and 2 Coin2.
            int BonusChance = UnityEngine.Random.Range(0, 101);
            int RandomCoin1 = UnityEngine.Random.Range(10, 26);
            int RandomCoin2 = UnityEngine.Random.Range(1, 3);

            if (BonusChance >= 90) {
                Data.AddCoin("Coin1", RandomCoin1);
                Data.AddCoin("Coin2", RandomCoin2);
                if (SceneManager.GetActiveScene().name == "MMenu")
                    FullMenu.BHelper(Language.BHelperText[21] + RandomCoin1 + "&" + RandomCoin2 + " QCoins:)");

            } else {
                Data.AddCoin("Coin1", RandomCoin1);
                if (SceneManager.GetActiveScene().name == "MMenu")
                    FullMenu.BHelper(Language.BHelperText[21] + RandomCoin1 + " QCoin:)");
            }
            GiveBonus = false;
            // A missing key reads as 0, so the first reward stores 1.
            PlayerPrefs.SetInt("CountRewardWatch", (PlayerPrefs.GetInt("CountRewardWatch") + 1));
        }
    }
}
