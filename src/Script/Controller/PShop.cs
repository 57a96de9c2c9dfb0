/*
 * Runs the in-game shop: choosing an item, buying it with Coin1, applying owned skin colours, and
 * exchanging Coin2 for Coin1. A selection button calls Changer, which stores the item's name and
 * cost and sets the saved "NowItem" flag to show whether it is already owned. BuyButton then acts
 * on that stored selection and clears it. Two repeating timers keep the labels and skin previews
 * up to date.
 */
using UnityEngine;
using UnityEngine.UI;

public class PShop : MonoBehaviour
{
    public GameObject
        BBuy;

    public Text
        ConvertCoin1,
        ConvertCoin2,

        ItemName,
        ItemCost,
        ItemDescription;

    public GameObject[]
        AllSkins,
        Lifes;

    public Material
        Skins;

    public Sprite
        Ball,
        Cube;

    public Image
        ImgMenu,
        ImgID;

    public Slider Swap;

    /// <summary>
    /// ICost and IName hold the current selection; IName is also the PlayerPrefs key that marks
    /// ownership with 1.
    /// </summary>
    private int ICost, ISkin;
    private string IName;

    void Start()
    {

        PlayerPrefs.SetString("NowItem", "No");

        // Refreshes the labels ten times a second and the skin sprites every 1.5 seconds, instead
        // of every frame.
        InvokeRepeating("FakeUpdate", 0, 0.1f);
        InvokeRepeating("CheckSkins", 0, 1.5f);
    }

    private void FakeUpdate()
    {
        // Clears the selection fields and the slider whenever the shop screen is not the active
        // menu.
        if (Menu.menu != 3)
        {
            ItemName.text = "-";
            ItemCost.text = "-";
            ItemDescription.text = "-";
            Swap.value = 0;
        }
        // The slider can never go above the saved Coin2 balance.
        Swap.maxValue = PlayerPrefs.GetInt("Coin2", 0);

        ConvertCoin2.text = "" + Swap.value;
        // Each Coin2 is worth 25 Coin1, so a slider value of 4 shows 100.
        ConvertCoin1.text = "" + (Swap.value * 25);
        if (PlayerPrefs.GetString("NowItem") == "Skin")
        {
            BBuy.GetComponentInChildren<Text>().text = Language.TShopItem[5];
        }
        else if (PlayerPrefs.GetString("NowItem") == "Item")
        {
            BBuy.GetComponentInChildren<Text>().text = Language.TShopItem[3];
        }
        else
        {
            BBuy.GetComponentInChildren<Text>().text = Language.TShopItem[4];
        }
    }

    private void CheckSkins()
    {
        for (int i = 0; i < AllSkins.Length; i++)
        {
            // Team 1 uses the cube sprite and team 2 the ball; any other value leaves the sprites
            // unchanged.
            if (PlayerPrefs.GetInt("UserTeam") == 1)
            {
                AllSkins[i].GetComponent<Image>().sprite = Cube;

                ImgMenu.sprite = AllSkins[i].GetComponent<Image>().sprite;
                ImgID.sprite = Cube;
                ImgMenu.color = Skins.color;
            }
            if (PlayerPrefs.GetInt("UserTeam") == 2)
            {
                AllSkins[i].GetComponent<Image>().sprite = Ball;

                ImgMenu.sprite = AllSkins[i].GetComponent<Image>().sprite;
                ImgID.sprite = Ball;
                ImgMenu.color = Skins.color;
            }
        }
    }

    public void Skin0()
    {
        // ISkin must be set before Changer, which reads it to build the "Skin #" key, and
        // BuyButton uses it to pick the colour source.
        ISkin = 0;
        Changer(0, "Skin #0", 2, "ID_Skin");
    }
    public void Skin1()
    {
        ISkin = 1;
        Changer(120, "Skin #1", 2, "ID_Skin");
    }
    public void Skin2()
    {
        ISkin = 2;
        Changer(140, "Skin #2", 2, "ID_Skin");
    }
    public void Skin3()
    {
        ISkin = 3;
        Changer(120, "Skin #3", 2, "ID_Skin");
    }
    public void Skin4()
    {
        ISkin = 4;
        Changer(150, "Skin #4", 2, "ID_Skin");
    }
    public void Skin5()
    {
        ISkin = 5;
        Changer(130, "Skin #5", 2, "ID_Skin");
    }
    public void Skin6()
    {
        ISkin = 6;

        Changer(500, "Skin #6", 2, "ID_Skin");
    }
    public void Skin7()
    {
        ISkin = 7;

        Changer(1000, "Skin #7", 2, "ID_Skin");
    }
    public void Skin8()
    {
        ISkin = 8;

        Changer(2000, "Skin #8", 2, "ID_Skin");
    }
    public void SL1()
    {
        Changer(150, "+1 Life", 0, "ID_Item");
    }
    public void ST1()
    {
        Changer(250, "Track", 1, "ID_Item");
    }
    public void SL2()
    {
        // "+2 Life" can only be selected once "+1 Life" is owned. Otherwise its details are shown
        // without calling Changer, so IName keeps whatever was selected before.
        if (PlayerPrefs.GetInt("+1 Life") == 1)
        {
            Changer(800, "+2 Life", 0, "ID_Item");
        }
        else
        {
            ItemName.text = "+2 Life";
            ItemCost.text = "800";
            ItemDescription.text = Language.TShopItem[0];
            FullMenu.BHelper(Language.TShopHelper[3] + "+1 Life");
        }
    }

    public void BuyButton()
    {
        // A null or empty name means nothing was selected since the last purchase attempt.
        if (IName != "" && IName != null)
        {
            // Equipping an owned skin copies that skin's Image colour to the shared material. It
            // also resets NowItem to "No", but the ownership check further down stops a second
            // charge.
            if (PlayerPrefs.GetString("NowItem") == "Skin")
            {
                PlayerPrefs.SetString("NowItem", "No");
                FullMenu.BHelper(IName + Language.TShopHelper[4]);
                Skins.color = AllSkins[ISkin].GetComponent<Image>().color;
                ImgMenu.color = Skins.color;
            }
            else if (PlayerPrefs.GetInt(IName) == 1)
            {
                PlayerPrefs.SetString("NowItem", "No");
                FullMenu.BHelper(Language.TShopHelper[5] + IName);
            }

            // A purchase needs all three conditions: enough Coin1, the item not owned, and NowItem
            // "No".
            if (PlayerPrefs.GetInt("Coin1") >= ICost)
            {
                if (PlayerPrefs.GetInt(IName) != 1)
                {
                    if (PlayerPrefs.GetString("NowItem") == "No")
                    {
                        PlayerPrefs.SetInt(IName, 1);
                        Data.AddCoin("MinusCoin1", ICost);
                        FullMenu.BHelper(Language.TShopHelper[1] + IName);
                    }
                }
            }
            else
            {
                if (PlayerPrefs.GetInt(IName) != 1)
                {
                    // Shows the shortfall: with a cost of 150 and 100 Coin1, it shows 50.
                    FullMenu.BHelper(Language.TShopHelper[0] + (ICost - PlayerPrefs.GetInt("Coin1")) + ")");
                }
            }
            // Clears the selection so the next press needs a new choice.
            IName = null;
            ItemName.text = "-";
            ItemCost.text = "-";
            ItemDescription.text = "-";
        }
        else
        {
            FullMenu.BHelper(Language.TShopHelper[2]);
        }
    }

    /// <summary>
    /// IDText is an index into Language.TShopItem: the callers pass 0 for lives, 1 for the track
    /// and 2 for skins.
    /// </summary>
    public void Changer(int IDCost, string IDName, int IDText, string IDItem)
    {
        IName = IDName;
        ICost = IDCost;
        ItemName.text = IDName;
        ItemCost.text = IDCost + "";
        ItemDescription.text = Language.TShopItem[IDText];

        if (PlayerPrefs.GetInt(IName) == 1)
        {
            if (IDItem == "ID_Skin" && PlayerPrefs.GetInt("Skin #" + ISkin) == 1)
            {
                PlayerPrefs.SetString("NowItem", "Skin");
            }
            else
            {
                PlayerPrefs.SetString("NowItem", "Item");
            }
        }
        else
        {
            PlayerPrefs.SetString("NowItem", "No");
        }
    }
    public void PlusCoin1()
    {
        // Unity's Slider clamps the value to its range, so presses past the limits have no effect.
        Swap.value += 1;
    }
    public void MinusCoin2()
    {
        Swap.value -= 1;
    }

    public void Exchange()
    {
        // This needs two presses. The first, with a value of at least 1, sets the shared
        // FullMenu.GlobalChecker flag. The second does the exchange and clears the flag, so a
        // slider value of 3 adds 75 Coin1.
        if (FullMenu.GlobalChecker && Swap.value >= 1)
        {
            FullMenu.BHelper(Language.TShopHelper[6] + (Swap.value * 25) + " CCoin's");

            Data.AddCoin("Coin1", (int)Swap.value * 25);
            Data.AddCoin("MinusCoin2", (int)Swap.value);

            Swap.value = 0;
            FullMenu.GlobalChecker = false;
        }
        else if (Swap.value >= 1)
        {
            FullMenu.BHelper(Language.BHelperText[6]);
            FullMenu.GlobalChecker = true;
        }
        else
        {
            FullMenu.BHelper(Language.BHelperText[20]);
        }
    }
}
