using System;
using System.Collections;
using UnityEngine;

public class controller_json : MonoBehaviour
{
    private readonly string URL = "https://game-sync.example/controller_json.php?id=";

    private int Check(int local, int internet, string prefsvalue) {
        Data.AddCoin(prefsvalue, internet - local);
        local = internet;
        return local;
    }
    public class Stats {
        public int coin1;
        public int coin2;
        public string ban;

        public Stats(int c1, int c2, string b) {
            coin1 = c1;
            coin2 = c2;
            ban = b;
        }
    }
    private void Synstats() {
        WWW www = new WWW(URL + PlayerPrefs.GetInt("IDPlayer"));
        StartCoroutine(OnResponse(www));
    }
    private IEnumerator OnResponse(WWW request)
    {
        yield return request;
        PlayerPrefs.SetString("Internet", string.IsNullOrEmpty(request.error) ? "Online" : "Offline");
        Stats stats1 = new Stats(0, 0, "");
        if (PlayerPrefs.GetString("Controller") == "") {
            PlayerPrefs.SetString("Controller", JsonUtility.ToJson(stats1));
        }
        stats1 = JsonUtility.FromJson<Stats>(PlayerPrefs.GetString("Controller"));
        Stats stats2 = stats1;

        try {
            stats2 = JsonUtility.FromJson<Stats>(request.text);
            stats1.coin1 = Check(stats1.coin1, stats2.coin1, "Coin1");
            stats1.coin2 = Check(stats1.coin2, stats2.coin2, "Coin2");
            stats1.ban = stats2.ban;
            if (stats1.ban == "ban")
                PlayerPrefs.SetString("Ban", "Yes");
            if (stats1.ban == "unban")
                PlayerPrefs.SetString("Ban", "No");
            PlayerPrefs.SetString("Controller", JsonUtility.ToJson(stats1));
        }
        catch (Exception) {}
    }
    private void Awake() {
        InvokeRepeating("Synstats", 0f, 2);
    }
}
