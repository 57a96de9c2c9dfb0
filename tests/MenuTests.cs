/*
 * Drives the main menu through the same command script, covering first-start defaults,
 * registration checks, panel switching, online battle and server sync. It also covers language,
 * graphics settings, promo codes, the shop and exchange, campaign level unlocking, rewarded video
 * and store purchases. Many tests register first, then write PlayerPrefs directly to set up a case
 * before reading back the Helper message, UI texts and keys. Culture, console and store flags
 * changed by a test are put back in finally blocks.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartSetsLanguageLivesAndCoinsOnlyOnce()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            // Under a uk-UA culture, ClearData is expected to pick RU and Russian texts; under
            // en-US it picks UK.
            CultureInfo.CurrentUICulture = new CultureInfo("uk-UA");
            Play("tap FullMenu.ClearData");
            Assert.Equal("RU", PlayerPrefs.GetString("Language"));
            Assert.Equal("Добро пожаловать :)", Text("TRegistration0"));
            // Fresh defaults: 4 lives on each map, no gold, and Skin #0 owned.
            Assert.Equal(new[] { 4, 4, 0, 1 }, new[] { "Map1Life", "Map2Life", "Coin1", "Skin #0" }.Select(key => PlayerPrefs.GetInt(key)));
            Assert.Equal(new[] { "No", "No" }, new[] { PlayerPrefs.GetString("NoAds"), PlayerPrefs.GetString("LifeX2") });
            Assert.True(Shown("Welcome"));
            Assert.False(Shown("MainPanel"));

            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            PlayerPrefs.SetInt("Coin1", 50);
            // A plain restart is not a first start: the RU language and the 50 gold written before
            // it survive, and only ClearData chooses the language again.
            Host.Start("MMenu");
            Assert.Equal("RU", PlayerPrefs.GetString("Language"));
            Assert.Equal(50, Coin1);
            Play("tap FullMenu.ClearData");
            Assert.Equal("UK", PlayerPrefs.GetString("Language"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void RegistrationKeepsACleanNameAndOpensTheMenu()
    {
        // Name filtering is traced as "Al!ce #1" becoming "Alce 1": '!' and '#' are dropped while
        // letters, digits and the space stay.
        Play("set FullMenu.EnterName Al!ce #1", "tap FullMenu.UpdateNameText", "tap FullMenu.MConsent");
        Assert.Equal("Alce 1", Object.FindObjectOfType<FullMenu>().EnterName.text);
        Assert.True(Shown("LConsent"));
        // The second MConsent tap hides LConsent again before the consent toggle is set and the
        // player confirms.
        Play("tap FullMenu.MConsent", "tap FullMenu.Team2", "set FullMenu.Consent on", "tap FullMenu.Confirm");
        Assert.False(Shown("LConsent"));
        Assert.Equal("Welcome, Alce 1 :)", Message);
        // Consent is stored as the string "1", not as an int.
        Assert.Equal(new[] { "Alce 1", "Yes", "1" }, new[] { "UserName", "Registration", "Consent" }.Select(PlayerPrefs.GetString));
        Assert.Equal(2, PlayerPrefs.GetInt("UserTeam"));
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("Welcome"));
    }

    [Fact]
    public void RegistrationRefusesEmptyAndShortNamesAndNoTeam()
    {
        // Checks run in order: empty name, then fewer than 3 symbols, then missing team; ClearData
        // in between drops the team picked for the short-name attempt.
        Play("tap FullMenu.Confirm");
        Assert.Equal("Enter name!", Message);
        Play("set FullMenu.EnterName Al", "tap FullMenu.Team1", "tap FullMenu.Confirm");
        Assert.Equal("At least 3 symbols!", Message);
        Play("tap FullMenu.ClearData", "set FullMenu.EnterName Alice", "tap FullMenu.Confirm");
        Assert.Equal("Choose a team!", Message);
        Assert.Equal("", PlayerPrefs.GetString("Registration"));
        Assert.True(Shown("Welcome"));
    }

    [Fact]
    public void MenuShowsEachPanelAloneLoadsTheMapAndQuits()
    {
        Register();
        // Battle is listed but has no button among the four, so every tap must also leave it
        // hidden.
        string[] panels = { "Settings", "Stats", "Shop", "MapSelect", "Battle" };
        foreach ((string button, string panel) in new[] { ("MSetting", "Settings"), ("MStats", "Stats"), ("MShop", "Shop"), ("Mmenu", "MapSelect") })
        {
            Play("tap Menu." + button);
            Assert.Equal(panels.Select(p => p == panel), panels.Select(Shown));
        }
        // Exit only sets Host.Quitted here, so the later MainGame tap still loads its scene.
        Play("tap Menu.Exit");
        Assert.True(Host.Quitted);
        Play("tap Menu.MainGame");
        Assert.Equal("MainGame", Scene);
    }

    [Fact]
    public void BattleOpensOnlineOnlyAndABannedPlayerStaysOnTheMenu()
    {
        Register();
        Play("tap Menu.MBattle");
        Assert.Equal("Turn on the Internet to enter the battle.", Message);
        Assert.False(Shown("Battle"));
        using (new Server())
        {
            // The wait lets the game reach the new server before Battle is tapped.
            Play("wait 2", "tap Menu.MBattle");
            Assert.True(Shown("Battle") && Shown("LoadRating"));
        }
        // After the server is disposed, two seconds are enough for the lost-connection message and
        // for Battle to close.
        Play("wait 2");
        Assert.Equal("Lost the Internet, check the connection ...", Message);
        Assert.False(Shown("Battle"));

        // With Ban set, the shop tap opens the Ban and MapSelect panels instead of Shop.
        PlayerPrefs.SetString("Ban", "Yes");
        Play("tap Menu.MShop");
        Assert.True(Shown("Ban") && Shown("MapSelect"));
        Assert.False(Shown("Shop"));
    }

    [Fact]
    public void LanguageRewritesEveryMenuText()
    {
        Language language = Object.FindObjectOfType<Language>();
        // Every Text held by the Language arrays is collected so the RU switch can be checked to
        // leave none empty.
        Text[] texts = new[] { language.TRegistration, language.TSelectLevel, language.TBattle, language.TShop, language.TStats, language.TSetting, language.TMenu, language.TAbout }.SelectMany(t => t).ToArray();
        Play("tap Language.RU");
        Assert.Equal(new[] { "Язык изменен:)", "Язык", "RU" }, new[] { Message, Text("TSetting0"), PlayerPrefs.GetString("Language") });
        Assert.All(texts, text => Assert.False(string.IsNullOrEmpty(text.text)));
        Play("tap Language.UK");
        Assert.Equal(new[] { "Language changed:)", "Language", "UK" }, new[] { Message, Text("TSetting0"), PlayerPrefs.GetString("Language") });
    }

    [Fact]
    public void SettingsKeepTheGraphicsAndStatsShowThePlayer()
    {
        Register();
        Play("tap FullMenu.ShadowOff");
        Assert.Equal("Shadows off!", Message);
        // The restart checks that ShadowOff is kept as quality level 0; ShadowOn then sets level
        // 1.
        Host.Start("MMenu");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Play("tap FullMenu.ShadowOn");
        Assert.Equal("Shadows on!", Message);
        Assert.Equal(1, QualitySettings.GetQualityLevel());

        PlayerPrefs.SetInt("AllDead", 3);
        PlayerPrefs.SetInt("IDPlayer", 7);
        // After 60.5 seconds the minute counter is expected to start with 1.
        Play("wait 60.5");
        Assert.StartsWith("1", Text("TMin"));
        Assert.Equal(new[] { "3", "Alice", "ID:7" }, new[] { Text("AllDeads"), Text("UserName"), Text("ID") });
    }

    [Fact]
    public void PromoCodesPayOnceEndMapAfterTheEnd()
    {
        // NewYear gives 200 gold and 4 diamonds and empties the input; EndMap, accepted only once
        // PromoEnd is Yes, adds 500 and 10 for totals of 700 and 14.
        Play("set FullMenu.PromoSpace NewYear", "tap FullMenu.ActivetePromo");
        Assert.Equal("Promo code activated :) *NewYear*", Message);
        Assert.Equal(new[] { 200, 4 }, new[] { Coin1, PlayerPrefs.GetInt("Coin2") });
        Assert.Equal("", Object.FindObjectOfType<FullMenu>().PromoSpace.text);
        PlayerPrefs.SetString("PromoEnd", "Yes");
        Play("set FullMenu.PromoSpace EndMap", "tap FullMenu.ActivetePromo");
        Assert.Equal("Promo code activated :) *EndMap*", Message);
        Assert.Equal(new[] { 700, 14 }, new[] { Coin1, PlayerPrefs.GetInt("Coin2") });
    }

    [Fact]
    public void PromoCodesRefuseUsedWrongAndEarlyCodes()
    {
        // EndMap before PromoEnd is refused with the same message as an unknown code; a repeated
        // NewYear is refused, so gold stays at 200.
        Play("set FullMenu.PromoSpace EndMap", "tap FullMenu.ActivetePromo");
        Assert.Equal("Invalid promo code!", Message);
        Play("set FullMenu.PromoSpace NewYear", "tap FullMenu.ActivetePromo", "set FullMenu.PromoSpace NewYear", "tap FullMenu.ActivetePromo");
        Assert.Equal("Promo code has already been activated: (", Message);
        Play("set FullMenu.PromoSpace Free", "tap FullMenu.ActivetePromo");
        Assert.Equal("Invalid promo code!", Message);
        Assert.Equal(200, Coin1);
    }

    [Fact]
    public void ClearDataStartsTheGameAnew()
    {
        Register();
        // ClearData after a promo also clears PromoCode1 and sets OpenGame to 1.
        Play("set FullMenu.PromoSpace NewYear", "tap FullMenu.ActivetePromo", "tap FullMenu.ClearData");
        Assert.Equal(new[] { "", "" }, new[] { PlayerPrefs.GetString("UserName"), PlayerPrefs.GetString("Registration") });
        Assert.Equal(new[] { 0, 0, 1 }, new[] { Coin1, PlayerPrefs.GetInt("PromoCode1"), PlayerPrefs.GetInt("OpenGame") });
        Assert.True(Shown("Welcome"));
    }

    [Fact]
    public void ShopBuysOnceActivatesSkinsAndShowsTheTeam()
    {
        Register();
        PlayerPrefs.SetInt("Coin1", 300);
        Play("tap Menu.MShop", "wait 2");
        Assert.Equal(new[] { "Cube", "Cube" }, new[] { Find("Skin3").GetComponent<Image>().sprite.name, Find("ImgMenu").GetComponent<Image>().sprite.name });
        // Skin #1 takes 120 of the 300 gold, leaving 180; tapping an owned skin again activates it
        // and tints it red instead of charging.
        Play("tap PShop.Skin1", "tap PShop.BuyButton");
        Assert.Equal("Successful purchase :) You bought Skin #1", Message);
        Assert.Equal(new[] { 180, 1 }, new[] { Coin1, PlayerPrefs.GetInt("Skin #1") });
        Play("tap PShop.Skin1", "tap PShop.BuyButton");
        Assert.Equal("Skin #1 activated!", Message);
        Assert.Equal(new Color(1, 0, 0).ToString(), Object.FindObjectOfType<PShop>().Skins.color.ToString());
        // +1 Life takes 150 gold (180 down to 30); the second attempt is refused without a charge.
        Play("tap PShop.SL1", "tap PShop.BuyButton", "tap PShop.SL1", "tap PShop.BuyButton");
        Assert.Equal("You have already purchased +1 Life", Message);
        Assert.Equal(30, Coin1);
    }

    [Fact]
    public void ShopRefusesShortfallsAndPlusTwoLifeBeforePlusOne()
    {
        Register();
        PlayerPrefs.SetInt("Coin1", 100);
        // A locked +2 Life selects nothing, so the following BuyButton tap asks for an item.
        Play("tap Menu.MShop", "tap PShop.SL2");
        Assert.Equal("To open you need to buy +1 Life", Message);
        Play("tap PShop.BuyButton");
        Assert.Equal("Choose an item to buy", Message);
        Play("tap PShop.Skin6", "tap PShop.BuyButton");
        // Skin #6 needs 400, so neither the gold nor the ownership key changes.
        Assert.Equal("Not enough money, need more (400)", Message);
        Assert.Equal(new[] { 100, 0 }, new[] { Coin1, PlayerPrefs.GetInt("Skin #6") });
    }

    [Fact]
    public void ExchangeTurnsDiamondsIntoGoldAfterAConfirmationThatRunsOut()
    {
        Register();
        PlayerPrefs.SetInt("Coin2", 3);
        Play("tap Menu.MShop", "wait 0.2", "tap PShop.Exchange");
        Assert.Equal("Value must be greater than 0", Message);
        // The first confirmation expires during the 4-second wait, so the next tap asks again; the
        // third tap trades 2 diamonds (3 down to 1) for 50 gold.
        Play("tap PShop.PlusCoin1", "tap PShop.PlusCoin1", "tap PShop.PlusCoin1", "tap PShop.PlusCoin1", "tap PShop.MinusCoin2", "tap PShop.Exchange", "wait 4", "tap PShop.Exchange");
        Assert.Equal("Click again to confirm!", Message);
        Assert.Equal(0, Coin1);
        Play("tap PShop.Exchange");
        Assert.Equal("Exchange made, you received: 50 CCoin's", Message);
        Assert.Equal(new[] { 50, 1 }, new[] { Coin1, PlayerPrefs.GetInt("Coin2") });
    }

    [Fact]
    public void CampaignMapOpensLevelsUpToWinMapWithTheirStars()
    {
        // WinMap 1 opens levels 0 and 1 at full alpha while level 2 stays dimmed to 0.4 and takes
        // no clicks; StarMap_0 2 lights two of the three star images.
        PlayerPrefs.SetInt("WinMap", 1);
        PlayerPrefs.SetInt("StarMap_0", 2);
        Host.Start("MMenu");
        Assert.Equal(new[] { 1, 1, 0.4f }, new[] { "Level0", "Level1", "Level2" }.Select(level => Find(level).GetComponent<CanvasGroup>().alpha));
        Assert.False(Find("Level2").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal(new[] { "LifeOn", "LifeOn", null }, new[] { "Life1", "Life2", "Life3" }.Select(star => Find("Level0").transform.Find(star).GetComponent<Image>().sprite?.name));
        // Loading a level stores its index in CurrentMap and opens the Cmp scene with that number.
        Play("tap MapCompany.LoadLevel 1");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentMap"));
        Assert.Equal("Cmp1", Scene);
    }

    [Fact]
    public void RewardedVideoPaysARegisteredPlayer()
    {
        // The rewarded-video offer stays hidden until the player registers, then shows two seconds
        // later.
        Play("wait 2");
        Assert.False(Shown("AADS"));
        Register();
        Play("wait 2");
        Assert.True(Shown("AADS"));
        Assert.Equal("Reward1", Find("AADS").GetComponent<Animation>().clip);
        Play("tap ADShow.ShowReward");
        Assert.False(Shown("AADS"));
        // The reward is random within 10 to 25 gold and 0 to 2 diamonds, and the message starts
        // with the gold amount.
        Assert.InRange(Coin1, 10, 25);
        Assert.InRange(PlayerPrefs.GetInt("Coin2"), 0, 2);
        Assert.StartsWith("Your reward " + Coin1, Message);
    }

    [Fact]
    public void PurchasesPayOnlyWhenTheStoreTakesThePayment()
    {
        Register();
        // The store declines payments by default, so the purchase fails with a Russian error
        // message and pays nothing.
        Play("buy buy_coin1_1");
        Assert.Equal("Ошибка покупки:(", Message);
        Assert.Equal(0, Coin1);
        try
        {
            UnityPurchasing.PaymentsAccepted = true;
            Play("buy buy_coin1_2", "buy buy_lifex2");
            // With payments accepted, buy_coin1_2 gives 1499 gold and buy_lifex2 sets LifeX2 and
            // raises Map1Life to 12.
            Assert.Equal(new[] { 1499, 12 }, new[] { Coin1, PlayerPrefs.GetInt("Map1Life") });
            Assert.Equal("Yes", PlayerPrefs.GetString("LifeX2"));
            Play("buy buy_ads", "wait 1");
            Assert.Equal("Yes", PlayerPrefs.GetString("NoAds"));
        }
        finally
        {
            UnityPurchasing.PaymentsAccepted = false;
            // The static store flag and controller are reset so later tests start with a store
            // that declines.
            IAP.m_StoreController = null;
        }
    }

    [Fact]
    public void SyncAddsGrantedCoinsOnceAndSetsTheBan()
    {
        Register();
        using (Server server = new Server { Answer = "{\"coin1\":100,\"coin2\":3,\"ban\":\"\"}" })
        {
            // The server's coin fields act as totals granted, so gold moves from 0 to 100 and then
            // to 150 rather than adding up to 250.
            Play("wait 4");
            Assert.Equal(new[] { 100, 3 }, new[] { Coin1, PlayerPrefs.GetInt("Coin2") });
            Assert.Equal("Online", PlayerPrefs.GetString("Internet"));
            server.Answer = "{\"coin1\":150,\"coin2\":3,\"ban\":\"ban\"}";
            Play("wait 2");
            Assert.Equal(150, Coin1);
            // A ban field of "ban" shows the Ban panel and "unban" hides it again.
            Assert.True(Shown("Ban"));
            server.Answer = "{\"coin1\":150,\"coin2\":3,\"ban\":\"unban\"}";
            Play("wait 2");
            Assert.False(Shown("Ban"));
        }
        // Once the server is gone, the next sync marks Internet as Offline.
        Play("wait 2");
        Assert.Equal("Offline", PlayerPrefs.GetString("Internet"));
    }
}
