/*
 * Creates each scene in code as a tree of GameObjects and wires the game scripts' fields to them.
 * Host calls Build, which is set as its Builder, with the scene name. MMenu puts every menu script
 * on one Canvas root, with its panels and widgets beneath it. MainGame and the Cmp levels share
 * Runner for the camera, player, contact objects and HUD. An object must exist before a field can
 * point at it, and some texts are moved to other parents after creation so that they show and hide
 * with those panels.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Static, so this one material, and any colour a script gives it, lasts for the whole run
    /// across scene reloads.
    /// </summary>
    private static readonly Material Skins = new Material { name = "Skins" };
    /// <summary>
    /// The shop's skin i is tinted SkinColors[i], and the nine entries match the nine skins made
    /// below.
    /// </summary>
    private static readonly Color[] SkinColors =
    {
        new Color(1, 1, 1), new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0),
        new Color(0, 1, 1), new Color(1, 0, 1), new Color(1, 0.5f, 0), new Color(0, 0, 0)
    };

    /// <summary>
    /// Any name other than MMenu and MainGame has its first three characters skipped unchecked. So
    /// "Cmp2" gives Cmp(2), while "Cmp" alone or a non-numeric tail throws FormatException.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "MMenu")
            MMenu();
        else if (scene == "MainGame")
            MainGame();
        else
            Cmp(int.Parse(scene.Substring("Cmp".Length)));
    }

    private static void MMenu()
    {
        GameObject canvas = Make("Canvas");
        // Host runs Awake, Start and Update in object order, then component order, so any such
        // methods of Data run before those of the menu scripts added after it.
        canvas.AddComponent<Data>();
        Menu menu = canvas.AddComponent<Menu>();
        menu.Welcome = Make("Welcome", canvas);
        menu.MainPanel = Make("MainPanel", canvas);
        menu.MapSelect = Make("MapSelect", canvas);
        menu.Battle = Make("Battle", canvas);
        menu.Shop = Make("Shop", canvas);
        menu.Stats = Make("Stats", canvas);
        menu.Settings = Make("Settings", canvas);
        menu.LoadData = Make("LoadData", canvas);
        menu.LoadRating = Make("LoadRating", menu.Battle);
        menu.Ban = Make("Ban", canvas);
        GameObject helper = Make("Helper", canvas, "Helper");
        helper.AddComponent<Text>();
        helper.AddComponent<Animation>();

        FullMenu full = canvas.AddComponent<FullMenu>();
        full.TCoin1 = Make<Text>("TCoin1", menu.MainPanel);
        full.TCoin2 = Make<Text>("TCoin2", menu.MainPanel);
        full.AllCoin1 = Make<Text>("AllCoin1", menu.Stats);
        full.AllCoin2 = Make<Text>("AllCoin2", menu.Stats);
        full.AllDeads = Make<Text>("AllDeads", menu.Stats);
        full.UserName = Make<Text>("UserName", menu.Stats);
        full.ID = Make<Text>("ID", menu.Stats);
        full.TMin = Make<Text>("TMin", menu.Settings);
        full.PromoSpace = Make<InputField>("PromoSpace", menu.Settings);
        full.EnterName = Make<InputField>("EnterName", menu.Welcome);
        full.BTeam1 = Make<Image>("BTeam1", menu.Welcome);
        full.BTeam2 = Make<Image>("BTeam2", menu.Welcome);
        full.Consent = Make<Toggle>("Consent", menu.Welcome);
        full.LConsent = Make("LConsent", menu.Welcome);
        // LConsent starts hidden. TRegistration6 and TRegistration7 are moved under it below, so
        // they stay hidden until it is activated.
        full.LConsent.SetActive(false);

        Language language = canvas.AddComponent<Language>();
        // Many names each object with its index, from TRegistration0 to TRegistration7 here. The
        // counts fix the lengths of the arrays the Language script receives.
        language.TRegistration = Many<Text>("TRegistration", 8, menu.Welcome);
        language.TSelectLevel = Many<Text>("TSelectLevel", 3, menu.MapSelect);
        language.TBattle = Many<Text>("TBattle", 11, menu.Battle);
        language.TShop = Many<Text>("TShop", 13, menu.Shop);
        language.TStats = Many<Text>("TStats", 5, menu.Stats);
        language.TSetting = Many<Text>("TSetting", 9, menu.Settings);
        language.TMenu = Many<Text>("TMenu", 5, menu.MainPanel);
        language.TAbout = Many<Text>("TAbout", 9, menu.Settings);
        // The parent setter moves each text out of Welcome's children into LConsent's; positions
        // stay unchanged.
        language.TRegistration[6].transform.parent = full.LConsent.transform;
        language.TRegistration[7].transform.parent = full.LConsent.transform;
        language.TBattle[9].transform.parent = menu.LoadRating.transform;
        language.TMenu[3].transform.parent = menu.Settings.transform;
        language.TMenu[4].transform.parent = menu.LoadData.transform;

        PShop shop = canvas.AddComponent<PShop>();
        shop.BBuy = Make("BBuy", menu.Shop);
        Make<Text>("Text", shop.BBuy);
        shop.ConvertCoin1 = Make<Text>("ConvertCoin1", menu.Shop);
        shop.ConvertCoin2 = Make<Text>("ConvertCoin2", menu.Shop);
        shop.ItemName = Make<Text>("ItemName", menu.Shop);
        shop.ItemCost = Make<Text>("ItemCost", menu.Shop);
        shop.ItemDescription = Make<Text>("ItemDescription", menu.Shop);
        shop.AllSkins = Images("Skin", 9, menu.Shop);
        for (int i = 0; i < 9; i++)
            shop.AllSkins[i].GetComponent<Image>().color = SkinColors[i];
        shop.Skins = Skins;
        shop.Ball = Art("Ball");
        shop.Cube = Art("Cube");
        shop.ImgMenu = Make<Image>("ImgMenu", menu.MainPanel);
        shop.ImgID = Make<Image>("ImgID", menu.Stats);
        shop.Swap = Make<Slider>("Swap", menu.Shop);

        MapCompany company = canvas.AddComponent<MapCompany>();
        // Makes five objects, Level0 to Level4, each with a CanvasGroup, and stores them as
        // GameObjects. Each one then gets children Life1 to Life3, counted from 1.
        company.Levels = Array.ConvertAll(Many<CanvasGroup>("Level", 5, menu.MapSelect), level => level.gameObject);
        foreach (GameObject level in company.Levels)
            for (int j = 1; j <= 3; j++)
                Make<Image>("Life" + j, level);
        company.LifeImg = Art("LifeOn");

        ADShow ads = canvas.AddComponent<ADShow>();
        ads.AADS = Make("AADS", menu.MainPanel);
        ads.AADS.AddComponent<Animation>();
        // AADS starts inactive, and TMenu[1] is moved under it, so that text shows only while AADS
        // is active.
        ads.AADS.SetActive(false);
        language.TMenu[1].transform.parent = ads.AADS.transform;

        // IAP's Start initialises the store once. Its controller is static, so the buy command
        // keeps working in game scenes after the menu has started.
        canvas.AddComponent<IAP>();
        canvas.AddComponent<IAPCheck>();
        canvas.AddComponent<controller_json>();
    }

    private static void MainGame()
    {
        GameObject canvas = Make("Canvas");
        Map1Stats stats = canvas.AddComponent<Map1Stats>();
        // Map 1 puts its end trigger at x 400 and its Score and CP triggers at x 0. Its
        // checkpoints GCP sit at x 100, 200 and 300.
        RangeDistanse range = Runner(Make("Player", null, "Player").AddComponent<Map1Engine>(), stats, canvas, "TheEndMap1", 400, "Score", "CP");
        range.Map1 = true;
        range.DistansGCP = Make<Text>("DistansGCP", canvas);
        for (int x = 100; x <= 300; x += 100)
            Make("GCP", null, "GCP", x).AddComponent<Collider2D>();
        stats.LifeX1 = Make("LifeX1", canvas);
        stats.LifeX2 = Make("LifeX2", canvas);
        stats.LifeX2.SetActive(false);
        stats.Lifes = Images("Life", 6, stats.LifeX1);
        stats.LifesDouble = Images("Life", 12, stats.LifeX2);
        stats.WaitNextUpdate = Make("WaitNextUpdate", canvas);
        stats.TEndUp = Make<Text>("TEndUp", stats.WaitNextUpdate);
        stats.TEndDown = Make<Text>("TEndDown", stats.WaitNextUpdate);
    }

    private static void Cmp(int level)
    {
        GameObject canvas = Make("Canvas");
        Map2Stats stats = canvas.AddComponent<Map2Stats>();
        stats.Map2 = Make("Player", null, "Player").AddComponent<Map2Engine>();
        // The end trigger moves with the level by endX = 150 + 50 * level, so Cmp2 ends at x 250.
        Runner(stats.Map2, stats, canvas, "TheEndMap2", 150 + 50 * level, "CP2").Map2 = true;
        stats.Lifes = Images("Life", 4, canvas);
        stats.Finish = Make("Finish", canvas);
        stats.Star = Images("Star", 3, stats.Finish);
        stats.TStars = Make<Text>("TStars", stats.Finish);
        stats.TCoin1 = Make<Text>("TCoin1", stats.Finish);
        stats.TCoin2 = Make<Text>("TCoin2", stats.Finish);
        stats.TextWin = Make<Text>("TextWin", stats.Finish);
        stats.TextWin1 = Make<Text>("TextWin1", stats.Finish);
        stats.FinishRepeat = Make("FinishRepeat", canvas);
        stats.TextWin2 = Make<Text>("TextWin2", stats.FinishRepeat);
        stats.TextWin3 = Make<Text>("TextWin3", stats.FinishRepeat);
    }

    /// <summary>
    /// engine and stats are dynamic, so the same field names can be set on Map1Engine or Map2Engine
    /// and on Map1Stats or Map2Stats. A missing field throws RuntimeBinderException only when the
    /// scene is built.
    /// </summary>
    private static RangeDistanse Runner(dynamic engine, dynamic stats, GameObject canvas, string end, float endX, params string[] triggers)
    {
        Make("Main Camera", null, "MainCamera");
        GameObject player = engine.gameObject;
        player.AddComponent<Rigidbody2D>();
        // Model holds the Animation and the MeshFilter stored in the engine's Player field. QCube
        // and QBall are empty named meshes.
        GameObject model = Make("Model", player, "Model");
        model.AddComponent<Animation>();
        engine.Player = model.AddComponent<MeshFilter>();
        engine.QCube = new Mesh { name = "QCube" };
        engine.QBall = new Mesh { name = "QBall" };
        engine.SpawnPoint = Make("SpawnPoint").transform;
        // Each contact object is a root tagged with its own name and carries a Collider2D, so
        // Host.Touch, Leave and Pass find it by tag. Only the end trigger sits at endX; the rest
        // sit at x 0.
        foreach (string tag in triggers.Append("Platform").Append("Water").Append(end))
            Make(tag, null, tag, tag == end ? endX : 0).AddComponent<Collider2D>();

        stats.TabToPlay = Make("TabToPlay", canvas);
        stats.LeftPanel = Make("LeftPanel", canvas);
        stats.LifeOn = Art("LifeOn");
        stats.LifeOff = Art("LifeOff");
        stats.Coin1 = Make<Text>("Coin1", canvas);
        stats.Coin2 = Make<Text>("Coin2", canvas);
        stats.AD = canvas.AddComponent<ADShowGame>();
        RangeDistanse range = canvas.AddComponent<RangeDistanse>();
        range.DistansEnd = Make<Text>("DistansEnd", canvas);
        return range;
    }

    /// <summary>
    /// Every object, root or child, is placed at (x, -40, 26), with x defaulting to 0.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, -40, 26);
        return made;
    }

    private static T Make<T>(string name, GameObject parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    private static T[] Many<T>(string name, int count, GameObject parent) where T : Component, new()
    {
        T[] made = new T[count];
        for (int i = 0; i < count; i++)
            made[i] = Make<T>(name + i, parent);
        return made;
    }

    private static GameObject[] Images(string name, int count, GameObject parent) =>
        Array.ConvertAll(Many<Image>(name, count, parent), image => image.gameObject);

    private static Sprite Art(string name) => new Sprite { name = name };
}
