/*
 * Polls a server every two seconds for this player's coin totals and ban status and merges them
 * into local saved data. The last server values are kept as JSON under the Controller key. Each
 * poll credits only the difference between the new server value and that snapshot, so a
 * server-side change is applied once.
 */
using System;
using System.Collections;
using UnityEngine;

public class controller_json : MonoBehaviour
{
    private readonly string URL = "https://game-sync.example/controller_json.php?id=";

    private int Check(int local, int internet, string prefsvalue) {
        // For example, with a snapshot of 100 and a server value of 150, AddCoin gets +50 and 150
        // becomes the new snapshot; a lower server value gives a negative amount.
        Data.AddCoin(prefsvalue, internet - local);
        return internet;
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
        // Internet records only whether the request reported an error.
        PlayerPrefs.SetString("Internet", string.IsNullOrEmpty(request.error) ? "Online" : "Offline");
        Stats local = new Stats(0, 0, "");
        // The first poll seeds a zero snapshot, so the first successful response credits the full
        // server totals.
        if (PlayerPrefs.GetString("Controller") == "") {
            PlayerPrefs.SetString("Controller", JsonUtility.ToJson(local));
        }
        local = JsonUtility.FromJson<Stats>(PlayerPrefs.GetString("Controller"));

        try {
            Stats internet = JsonUtility.FromJson<Stats>(request.text);
            local.coin1 = Check(local.coin1, internet.coin1, "Coin1");
            local.coin2 = Check(local.coin2, internet.coin2, "Coin2");
            local.ban = internet.ban;
            // Values other than "ban" or "unban" leave the Ban key unchanged.
            if (local.ban == "ban")
                PlayerPrefs.SetString("Ban", "Yes");
            if (local.ban == "unban")
                PlayerPrefs.SetString("Ban", "No");
            PlayerPrefs.SetString("Controller", JsonUtility.ToJson(local));
        }
        catch (Exception) {}
    }
    private void Awake() {
        InvokeRepeating("Synstats", 0f, 2);
    }
}
