/*
 * Drives a menu screen whose state lives in PlayerPrefs. Start restores the saved quality level
 * and schedules two repeating calls: FakeUpdate every 0.1 s copies coin, death, name and ID values
 * into UI texts, and Time each second advances a saved play clock. Button handlers register a name
 * and team, switch graphics quality, redeem one-time codes and wipe all saved data. Feedback goes
 * through the static BHelper, which relies on the Helper object found in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class FullMenu : MonoBehaviour
{
    public Text TCoin1, TCoin2, AllCoin1, AllCoin2, AllDeads, TMin, ID, UserName;
    private string dot = "...";
    public InputField PromoSpace, EnterName;
    private string PromoID1 = "NewYear";
    private string PromoID2 = "EndMap";
    public static GameObject Helper;
    public static bool GlobalChecker;
    public Image BTeam1, BTeam2;
    public GameObject LConsent;
    public Toggle Consent;
    void Start()
    {
        Helper = GameObject.FindWithTag("Helper");
        // Repeating calls are looked up by method name, so renaming Time or FakeUpdate silently
        // stops them.
        InvokeRepeating("Time", 1f, 1f);
        InvokeRepeating("FakeUpdate", 0f , 0.1f);

        // Only stored values 1 and 2 change the quality; a missing key reads as 0 and leaves the
        // current level.
        if (PlayerPrefs.GetFloat("graph") == 1)
            QualitySettings.SetQualityLevel(0);
        if (PlayerPrefs.GetFloat("graph") == 2)
            QualitySettings.SetQualityLevel(1);
    }

    /// <summary>
    /// Polls PlayerPrefs rather than reacting to changes, so values written elsewhere appear within
    /// 0.1 s.
    /// </summary>
    private void FakeUpdate() {

        TCoin1.text = "" + PlayerPrefs.GetInt("Coin1");
        TCoin2.text = "" + PlayerPrefs.GetInt("Coin2");
        AllCoin1.text = "" + PlayerPrefs.GetInt("AllCoin1");
        AllCoin2.text = "" + PlayerPrefs.GetInt("AllCoin2");
        AllDeads.text = "" + PlayerPrefs.GetInt("AllDead");
        UserName.text = "" + PlayerPrefs.GetString("UserName");
        ID.text = "ID:" + PlayerPrefs.GetInt("IDPlayer");

    }
    public void UpdateNameText() {
        // Strips everything except Latin and Cyrillic letters, digits, space, underscore and
        // hyphen; for example "Ann!#1" becomes "Ann1".
        EnterName.text = Regex.Replace(EnterName.text, "[^a-zA-Z0-9а-яА-Я _-]", "");
    }
    /// <summary>
    /// Static so other scripts can show a message, but Helper is only assigned once a Start has
    /// run. Stop then Play restarts the animation when a new message arrives while one is still
    /// playing.
    /// </summary>
    public static void BHelper(string TText) {
        Helper.GetComponent<Text>().text = TText;
        Helper.GetComponent<Animation>().Stop();
        Helper.GetComponent<Animation>().Play();
    }
    public void Team1() {
        Data.SetTeam(1);
        // Alpha 255 marks the selected team button and 100 dims the other.
        BTeam1.color = new Color32(255, 255, 255, 255);
        BTeam2.color = new Color32(255, 255, 255, 100);
    }
    public void Team2() {
        Data.SetTeam(2);
        BTeam1.color = new Color32(255, 255, 255, 100);
        BTeam2.color = new Color32(255, 255, 255, 255);
    }
    public void Confirm() {
        // Checks run in order: empty name, a name of one or two characters, no team chosen, then
        // saving. A three-character name with team 1 or 2 passes all of them.
        if (EnterName.text.Length <= 0)
            BHelper(Language.BHelperText[0]);
        else if (EnterName.text.Length >= 1 && EnterName.text.Length <= 2)
            BHelper(Language.BHelperText[1]);
        else if (PlayerPrefs.GetInt("UserTeam") != 1 && PlayerPrefs.GetInt("UserTeam") != 2)
            BHelper(Language.BHelperText[2]);
        else if (EnterName.text.Length >= 3 && PlayerPrefs.GetInt("UserTeam") == 1 || PlayerPrefs.GetInt("UserTeam") == 2) {
            PlayerPrefs.SetString("UserName", EnterName.text);
            PlayerPrefs.SetString("Registration", "Yes");
            Menu.menu = 1;
            BHelper(Language.BHelperText[3] + EnterName.text + " :)");
            // Consent is stored as the string "1" or "0", taken from the toggle at the moment of
            // confirming.
            if (Consent.isOn)
                PlayerPrefs.SetString("Consent", "1");
            if (!Consent.isOn)
                PlayerPrefs.SetString("Consent", "0");
        }
    }
    public void MConsent() {
        if (!LConsent.activeInHierarchy)
            LConsent.SetActive(true);
        else
            LConsent.SetActive(false);
    }
    /// <summary>
    /// GraphValue is what Start reads back at launch, so callers pair 1 with level 0 and 2 with
    /// level 1 to match it.
    /// </summary>
    public void Graph(float GraphValue, int QualityLevel) {
        QualitySettings.SetQualityLevel(QualityLevel);
        PlayerPrefs.SetFloat("graph", GraphValue);
    }
    public void ShadowOff() {
        Graph(1, 0);
        BHelper(Language.BHelperText[8]);
    }

    public void ShadowOn() {
        Graph(2, 1);
        BHelper(Language.BHelperText[9]);
    }
    public void ActivetePromo() {
        PromoCheck(PromoSpace.text);
    }
    /// <summary>
    /// Each code pays out only once, tracked by its PromoCode flag set to 1, and the second code
    /// also needs PromoEnd to be "Yes". Both if chains run on every call, so when each calls
    /// BHelper the later text replaces the earlier one.
    /// </summary>
    private void PromoCheck(string PromoID) {
        if (PromoID == PromoID1 && PlayerPrefs.GetInt("PromoCode1") != 1) {
            Data.AddCoin("Coin1", 200);
            Data.AddCoin("Coin2", 4);
            PlayerPrefs.SetInt("PromoCode1", 1);
            BHelper(Language.BHelperText[10] + PromoID1 + "*");
        } else if (PromoID == PromoID1 && PlayerPrefs.GetInt("PromoCode1") == 1) {
            BHelper(Language.BHelperText[16]);
        } else if (PromoID != "")
            BHelper(Language.BHelperText[17]);

        if (PromoID == PromoID2 && PlayerPrefs.GetInt("PromoCode2") != 1 && PlayerPrefs.GetString("PromoEnd") == "Yes") {
            Data.AddCoin("Coin1", 500);
            Data.AddCoin("Coin2", 10);
            PlayerPrefs.SetInt("PromoCode2", 1);
            BHelper(Language.BHelperText[10] + PromoID2 + "*");
        } else if (PromoID == PromoID2 && PlayerPrefs.GetInt("PromoCode2") == 1) {
            BHelper(Language.BHelperText[16]);
        } else if (PromoID != "" && PromoID != PromoID1)
            BHelper(Language.BHelperText[17]);
        // The input is emptied after every attempt, whether or not a code was accepted.
        PromoSpace.text = "";
    }
    public void ClearData() {
        // Removes every saved key, including coins, registration and the play clock. Static fields
        // survive a scene load, so they are reset by hand before MMenu reloads.
        PlayerPrefs.DeleteAll();
        Menu.menu = 0;
        Map1Engine.WaitNextUpdate = false;
        SceneManager.LoadScene("MMenu");
    }

    /// <summary>
    /// Sec rolls over into Min at 60: Sec 59 becomes 60, then Min gains 1 and Sec returns to 0.
    /// </summary>
    private void Time() {
        PlayerPrefs.SetInt("Sec", (PlayerPrefs.GetInt("Sec") + 1));
        if (PlayerPrefs.GetInt("Sec") >= 60) {
            PlayerPrefs.SetInt("Min", PlayerPrefs.GetInt("Min") + 1);
            PlayerPrefs.SetInt("Sec", 0);
        }
        // While GlobalChecker is true, ResetChecker climbs once per tick from 0 to 3. On the next
        // tick it is reset and the flag is cleared, so the flag lasts about four seconds.
        if (PlayerPrefs.GetInt("ResetChecker") >= 3) {
            GlobalChecker = false;
            PlayerPrefs.SetInt("ResetChecker", 0);
        }
        else if (GlobalChecker) {
            PlayerPrefs.SetInt("ResetChecker", PlayerPrefs.GetInt("ResetChecker") + 1);
        }
        // dot cycles through "", ".", "..", "..." once per second, because appending to "..."
        // gives four characters and resets it to empty.
        dot += ".";
        if (dot.Length >= 4) dot = "";
        TMin.text = "" + PlayerPrefs.GetInt("Min") + dot;
    }
}
