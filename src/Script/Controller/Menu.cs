/*
 * Keeps a static screen index that the buttons set, and each frame shows only the panels that
 * match it. Awake picks the welcome screen or the main menu from the saved registration flag.
 * Update first shows or hides the status overlays from saved flags, then applies rules that force
 * the index back to the main menu, then switches panels. Because `menu` is static, other scripts
 * read it, for example the shop checks for 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject
        Welcome,
        MapSelect,
        MainPanel,
        LoadData, LoadRating,
        Ban;

    public GameObject
        Settings,
        Shop,
        Stats,
        Battle;

    /// <summary>
    /// Values 1 to 5 stand for main, battle, shop, stats and settings; 0 or any other value shows
    /// the welcome screen.
    /// </summary>
    public static int
        menu;

    private void Awake()
    {
        if (PlayerPrefs.GetString("Registration") == "Yes")
        {
            menu = 1;
        }
        else
        {
            menu = 0;
        }
    }

    public void MainGame()
    {
        SceneManager.LoadScene("MainGame");
    }

    public void MSetting()
    {
        menu = 5;
    }

    public void MStats()
    {
        menu = 4;
    }

    public void MShop()
    {
        menu = 3;
    }

    public void MBattle()
    {
        // Sets the battle screen only when online. Setting "GoBattle" makes Update show
        // LoadRating, and if "Internet" holds neither value the press does nothing.
        if(PlayerPrefs.GetString("Internet") == "Online")
        {
            PlayerPrefs.SetString("GoBattle", "Yes");
            FullMenu.BHelper(Language.BHelperText[18]);
            menu = 2;
        }
        if(PlayerPrefs.GetString("Internet") == "Offline")
        {
            FullMenu.BHelper(Language.BHelperText[5]);
        }
    }
    
    public void Mmenu()
    {
        menu = 1;
    }

    public void Exit()
    {
        Application.Quit();
    }

    private void OffObject(GameObject Objects)
    {
        Objects.gameObject.SetActive(false);
    }
    private void OnObject(GameObject Objects)
    {
        Objects.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (PlayerPrefs.GetString("OnlineRegistr") == "YesRegister")
        {
            OnObject(LoadData);
        }
        else
        {
            OffObject(LoadData);
        }

        if (PlayerPrefs.GetString("Ban") == "Yes")
        {
            OnObject(Ban);
        }

        else
        {
            OffObject(Ban);
        }

        if(PlayerPrefs.GetString("GoBattle") == "Yes")
        {
            OnObject(LoadRating);
        }

        else
        {
            OffObject(LoadRating);
        }
        // Leaves the battle screen as soon as the connection reads offline, so battle is never
        // shown while offline.
        if(PlayerPrefs.GetString("Internet") == "Offline" && menu == 2)
        {
            FullMenu.BHelper(Language.BHelperText[14]);
            menu = 1;
        }

        // Checked every frame, so a banned player stays on the main menu whatever button was
        // pressed.
        if (PlayerPrefs.GetString("Ban") == "Yes")
        {
            menu = 1;
        }

        switch (menu)
        {
            // Cases 2 to 5 do not touch MainPanel or Welcome, so those keep the state that case 1
            // gave them.
            case 5:
                OffObject(MapSelect);
                OffObject(Battle);
                OffObject(Shop);
                OffObject(Stats);
                OnObject(Settings);
                break;
            case 4:
                OffObject(MapSelect);
                OffObject(Battle);
                OffObject(Shop);
                OnObject(Stats);
                OffObject(Settings);
                break;
            case 3:
                OffObject(MapSelect);
                OffObject(Battle);
                OnObject(Shop);
                OffObject(Stats);
                OffObject(Settings);
                break;
            case 2:
                OffObject(MapSelect);
                OnObject(Battle);
                OffObject(Shop);
                OffObject(Stats);
                OffObject(Settings);
                break;
            case 1:
                OnObject(MainPanel);
                OnObject(MapSelect);
                OffObject(Welcome);
                OffObject(Battle);
                OffObject(Shop);
                OffObject(Stats);
                OffObject(Settings);

                break;
            default:
                OnObject(Welcome);
                OffObject(MainPanel);
                OffObject(MapSelect);
                OffObject(Battle);
                OffObject(Shop);
                OffObject(Stats);
                OffObject(Settings);
                break;
        }
    }
}
