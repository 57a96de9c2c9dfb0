/*
 * Runs the level's HUD. PlayMap2 starts the run. Each frame, Update picks one of three states from
 * Map2Engine's static flags: waiting, which shows the tap prompt; finished, which shows the
 * reward, the star sprites and either the repeat panel or the normal finish panel; and playing,
 * which shows the life icons from Map2Life. A repeating timer also adds play time to the Sec and
 * Min keys in PlayerPrefs, and the coin totals refresh every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Map2Stats : MonoBehaviour
{
    public GameObject[]
        Lifes, Star;
    public GameObject
        TabToPlay, LeftPanel, Finish, FinishRepeat;
    public Sprite
        LifeOn,
        LifeOff;
    public Text
        TCoin1,
        TCoin2,
        TStars,
        TextWin,
        TextWin1,
        TextWin2,
        TextWin3;

    public Map2Engine
        Map2;
    public Text
        Coin1,
        Coin2;

    public ADShowGame AD;

    public void PlayMap2()
    {
        Map2Engine.GameStart = true;
    }

    public void GoMenu()
    {
        SceneManager.LoadScene("MMenu");
        // The null-conditional call skips Destroy when no banner exists.
        AD.ADBanners?.Destroy();
    }

    private void LifeForMap2()
    {
        // With no lives left, the run stops and the lives refill to 4 before the icons are drawn.
        if (PlayerPrefs.GetInt("Map2Life") <= 0)
        {
            Map2Engine.GameStart = false;
            PlayerPrefs.SetInt("Map2Life", 4);
        }

        // Icon i is lit when lives >= i + 1, so 2 lives light the first two of four. Lifes needs
        // at least four entries.
        for (int i = 0; i < 4; i++)
        {
            if (PlayerPrefs.GetInt("Map2Life") >= i + 1)
            {
                Lifes[i].gameObject.GetComponent<Image>().sprite = LifeOn;
            }
            else
            {
                Lifes[i].gameObject.GetComponent<Image>().sprite = LifeOff;
            }
        }
    }

    private void Start()
    {
        // Unity calls the private Time method by name every second, starting after one second.
        InvokeRepeating("Time", 1f, 1f);
    }

    private void Time()
    {
        PlayerPrefs.SetInt("Sec", PlayerPrefs.GetInt("Sec") + 1);

        // At 60 seconds the counter rolls over into one more minute.
        if (PlayerPrefs.GetInt("Sec") >= 60)
        {
            PlayerPrefs.SetInt("Min", PlayerPrefs.GetInt("Min") + 1);
            PlayerPrefs.SetInt("Sec", 0);
        }
    }
    private void Update()
    {
        if (Map2Engine.GameStart == false && Map2Engine.Finish == false)
        {
            TabToPlay.gameObject.SetActive(true);
            Finish.gameObject.SetActive(false);
            FinishRepeat.gameObject.SetActive(false);
            LeftPanel.gameObject.SetActive(true);
        }

        else if (Map2Engine.Finish == true)
        {
            TStars.text = "" + Map2.Star;
            TCoin1.text = "" + Map2.WinCoin1;
            TCoin2.text = "" + Map2.WinCoin2;

            // This loop only turns star sprites on, so stars beyond the saved count keep whatever
            // sprite they already have.
            for (int i = 0; i < 3; i++)
            {
                if (PlayerPrefs.GetInt("StarMap_" + PlayerPrefs.GetInt("CurrentMap")) >= i + 1)
                {
                    Star[i].gameObject.GetComponent<Image>().sprite = LifeOn;
                }
            }
            TextWin.text = Language.TGameCompany[0];
            TextWin1.text = Language.TGameCompany[1];

            if (Map2Engine.FinishRepeat == true)
            {
                FinishRepeat.gameObject.SetActive(true);

                TextWin2.text = Language.TGameCompany[2];
                TextWin3.text = Language.TGameCompany[3];
            }

            else
            {
                Finish.gameObject.SetActive(true);
            }
            TabToPlay.gameObject.SetActive(false);
            LeftPanel.gameObject.SetActive(true);
        }

        else
        {
            TabToPlay.gameObject.SetActive(false);
            LeftPanel.gameObject.SetActive(false);
           LifeForMap2();
        }
        // The totals refresh in every state, with 0 as the default when a key is missing.
        Coin1.text = "" + PlayerPrefs.GetInt("Coin1", 0);
        Coin2.text = "" + PlayerPrefs.GetInt("Coin2", 0);
    }
}
