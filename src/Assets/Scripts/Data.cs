/*
 * Sets the frame rate and, on first launch, writes default prefs. OpenGame is 0 on first launch,
 * which is also what an absent key reads as. The defaults are a language picked from the system
 * language, 4 lives on each map, zeroed coin balances, lifetime totals and death count, skin #0
 * owned, and ads-removal and double life off. OpenGame is then raised so the block is skipped
 * later. The static helpers are the write path to PlayerPrefs for coins, deaths, team and
 * checkpoints.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Data : MonoBehaviour
{
    void Awake() {
        Application.targetFrameRate = 60;
        if (PlayerPrefs.GetInt("OpenGame") == 0) {
            if (Application.systemLanguage == SystemLanguage.Russian ||
                Application.systemLanguage == SystemLanguage.Belarusian ||
                Application.systemLanguage == SystemLanguage.Ukrainian)
                    PlayerPrefs.SetString("Language", "RU");
            else
                PlayerPrefs.SetString("Language", "UK");
            PlayerPrefs.SetInt("Map1Life", 4);
            PlayerPrefs.SetInt("Map2Life", 4);
            PlayerPrefs.SetInt("Coin1", 0);
            PlayerPrefs.SetInt("Coin2", 0);
            PlayerPrefs.SetInt("AllCoin1", 0);
            PlayerPrefs.SetInt("AllCoin2", 0);
            PlayerPrefs.SetInt("AllDead", 0);
            PlayerPrefs.SetInt("Skin #0", 1);
            PlayerPrefs.SetInt("IDPlayer", 0);
            PlayerPrefs.SetString("NoAds", "No");
            PlayerPrefs.SetString("LifeX2", "No");
            PlayerPrefs.SetInt("OpenGame", (PlayerPrefs.GetInt("OpenGame") + 1));
        }
    }
    public static void SetTeam(int IDTeam) {
        PlayerPrefs.SetInt("UserTeam", IDTeam);
    }
    /// <summary>
    /// "Coin1" and "Coin2" add to both the balance and its lifetime total, while "MinusCoin1" and
    /// "MinusCoin2" subtract from the balance only, and any other name changes nothing. Example: a
    /// balance of 40 with a total of 100 becomes 57/117 after AddCoin("Coin1", 17), then 27/117
    /// after AddCoin("MinusCoin1", 30).
    /// </summary>
    public static void AddCoin(string NameValue, int Value) {
        if (NameValue == "Coin1") { 
            PlayerPrefs.SetInt("Coin1", (PlayerPrefs.GetInt("Coin1") + Value));
            PlayerPrefs.SetInt("AllCoin1", (PlayerPrefs.GetInt("AllCoin1") + Value));
            }
        if (NameValue == "Coin2") { 
            PlayerPrefs.SetInt("Coin2", (PlayerPrefs.GetInt("Coin2") + Value));
            PlayerPrefs.SetInt("AllCoin2", (PlayerPrefs.GetInt("AllCoin2") + Value));
            }
        if (NameValue == "MinusCoin1") {
            PlayerPrefs.SetInt("Coin1", (PlayerPrefs.GetInt("Coin1") - Value));
        }
        if (NameValue == "MinusCoin2") {
            PlayerPrefs.SetInt("Coin2", (PlayerPrefs.GetInt("Coin2") - Value));
        }
    }
    /// <summary>
    /// Life is subtracted from the map-1 lives and AllDead is added to the lifetime death count.
    /// DeadPlayerMap2 does the same for map 2.
    /// </summary>
    public static void DeadPlayer(int Life, int AllDead) {
        PlayerPrefs.SetInt("Map1Life", (PlayerPrefs.GetInt("Map1Life") - Life));
        PlayerPrefs.SetInt("AllDead", (PlayerPrefs.GetInt("AllDead") + AllDead));
    }
    public static void DeadPlayerMap2(int Life, int AllDead) {
        PlayerPrefs.SetInt("Map2Life", (PlayerPrefs.GetInt("Map2Life") - Life));
        PlayerPrefs.SetInt("AllDead", (PlayerPrefs.GetInt("AllDead") + AllDead));
    }
    /// <summary>
    /// "GlobalCP" sets both the static and the dynamic map-1 checkpoint, "CP" sets only the dynamic
    /// one, and "CP2" sets the map-2 dynamic one. Only the x coordinate is stored.
    /// </summary>
    public static void SavePosition(string NameCheckPoint, float x) {
        if (NameCheckPoint == "GlobalCP") {
            PlayerPrefs.SetFloat("StaticCP.x", x);
            PlayerPrefs.SetFloat("DynamiCP.x", x);
        }
        if (NameCheckPoint == "CP") {
            PlayerPrefs.SetFloat("DynamiCP.x", x);
        }
        if (NameCheckPoint == "CP2") {
            PlayerPrefs.SetFloat("Map2DynamiCP.x", x);
        }
    }
}
