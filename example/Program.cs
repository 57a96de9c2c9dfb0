/*
 * Plays the game from console lines. Main loads saved preferences, gives Host the Scenes builder
 * and starts the menu scene. It then passes each line to Play until input ends or Application.Quit
 * sets Host.Quitted. Play reaches scripts by reflection on the first active instance of a named
 * class and sends taps and contacts through Host. Most commands then advance one frame, while show
 * prints the active object tree with each widget's state.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        PlayerPrefs.Use("save.prefs");
        Host.Builder = Scenes.Build;
        Host.Start("MMenu");
        string line;
        while (!Host.Quitted && (line = Console.ReadLine()) != null)
            Play(line);
    }

    public static void Play(string line)
    {
        // At most three words, so the last one keeps its spaces: "set FullMenu.EnterName big cat"
        // gives the value "big cat". An empty line gives the word "" and prints the help text.
        string[] words = line.Trim().Split(' ', 3);
        try
        {
            switch (words[0])
            {
                case "tap":
                    MonoBehaviour script = Script(words[1], out string method);
                    // The optional third word becomes the single int argument, so a line such as
                    // "tap Menu.Pick 2" calls Pick(2). GetMethod sees only public methods, and a
                    // missing method or a non-numeric argument ends in an exception that the catch
                    // below reports.
                    script.GetType().GetMethod(method).Invoke(script, words.Length > 2 ? new object[] { int.Parse(words[2]) } : null);
                    break;
                case "set":
                    MonoBehaviour owner = Script(words[1], out string field);
                    Set(owner.GetType().GetField(field).GetValue(owner), words.Length > 2 ? words[2] : "");
                    break;
                case "click":
                    Host.Tap();
                    break;
                case "wait":
                    // Returns before the trailing frame because Wait already runs frames until the
                    // time has passed. The invariant culture makes "0.5" parse the same in every
                    // locale.
                    Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return;
                case "touch":
                    Host.Touch(words[1]);
                    break;
                case "leave":
                    Host.Leave(words[1]);
                    break;
                case "pass":
                    Host.Pass(words[1]);
                    break;
                case "buy":
                    IAP.m_StoreController.InitiatePurchase(words[1]);
                    break;
                case "show":
                    Show();
                    return;
                case "quit":
                    Application.Quit();
                    return;
                default:
                    Console.WriteLine("commands: tap Class.Method [n], set Class.Field value, click, wait s, touch Tag, leave Tag, pass Tag, buy id, show, quit");
                    return;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("can't: " + e.GetBaseException().Message);
        }
        // Failed commands still advance a frame. A click's tap counts only during this frame,
        // since Frame clears it at its end.
        Host.Frame();
    }

    private static MonoBehaviour Script(string name, out string member)
    {
        string[] parts = name.Split('.');
        member = parts[1];
        // Class names are looked up in the assembly that holds Data. An unknown name, a name
        // without a dot, or no active instance ends in an exception that Play reports.
        return (MonoBehaviour)UnityEngine.Object.FindObjectOfType(typeof(Data).Assembly.GetType(parts[0]));
    }

    private static void Set(object field, string value)
    {
        // Any field that is not an input field or a toggle is taken as a slider, so other types
        // throw InvalidCastException. A toggle turns on only for the exact word "on".
        if (field is InputField input)
            input.text = value;
        else if (field is Toggle toggle)
            toggle.isOn = value == "on";
        else
            ((Slider)field).value = float.Parse(value, CultureInfo.InvariantCulture);
    }

    private static void Show()
    {
        Console.WriteLine("== " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (GameObject root in Host.Objects.Where(o => o.transform.parent == null))
            Show(root, "");
    }

    private static void Show(GameObject shown, string indent)
    {
        if (!shown.activeSelf)
            return;
        Console.WriteLine(indent + shown.name + What(shown));
        foreach (GameObject child in Host.Objects.Where(o => o.transform.parent == shown.transform))
            Show(child, indent + "  ");
    }

    private static string What(GameObject shown)
    {
        if (shown.GetComponent<Text>() is Text text)
            return ": " + text.text;
        if (shown.GetComponent<Image>() is Image image)
            return ": [" + image.sprite?.name + (image.color.ToString() == new Color(1, 1, 1).ToString() ? "" : " " + image.color) + "]";
        if (shown.GetComponent<InputField>() is InputField input)
            return ": [" + input.text + "]";
        if (shown.GetComponent<Toggle>() is Toggle toggle)
            return toggle.isOn ? ": [x]" : ": [ ]";
        if (shown.GetComponent<Slider>() is Slider slider)
            return ": " + slider.value + " of " + slider.maxValue;
        string what = shown.GetComponent<CanvasGroup>() is CanvasGroup group && !group.blocksRaycasts ? " (locked)" : "";
        if (shown.transform.parent == null && shown.name != "Canvas")
            what += " at " + shown.transform.position;
        if (shown.transform.eulerAngles.z != 0)
            what += " turned " + shown.transform.eulerAngles.z;
        if (shown.GetComponent<Animation>()?.clip is string clip)
            what += " playing " + clip;
        return what;
    }
}
