/*
 * Builds a small scene of named GameObjects and then runs one command from each line of standard
 * input until input ends or Application.quitting is raised. Only parentless objects are kept in
 * roots. Find resolves a slash path from one of those roots, and the commands and tests reach
 * every object that way. Click and Wait act as a user's tap and as the passing of time, with Wait
 * driving Host.Frame at 60 frames a second. Build has to run before Run, because every command
 * line looks up UIPop first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CWExtension;

/// <summary>
/// The engine's part: builds the scene the game's scripts look up, then runs the commands typed on
/// standard input, one a line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds only the objects made with no parent. Build clears this list but leaves Host's
    /// component list alone, so anyone rebuilding calls Host.Clear first, as the tests do.
    /// </summary>
    private static readonly List<GameObject> roots = new List<GameObject>();

    public static void Main()
    {
        bool quit = false;
        // The loop checks this flag before it reads the next line, so a quit command finishes its
        // own line and then the program ends.
        Application.quitting += () => quit = true;
        Build();
        string line;
        // ReadLine gives null at the end of input, which also ends the program.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
        }
    }

    public static void Build()
    {
        roots.Clear();
        GameObject chest = Add("TreasureChest", null);
        // This BG starts inactive, and only its Image is made.
        Add("BG", chest).AddComponent<Image>().gameObject.SetActive(false);
        GameObject closed = Add("TreatureBG", chest);
        Add("treatureLight", closed).AddComponent<Image>();
        Add("CrazyClickBtn", closed).AddComponent<Button>();
        Add("CloseBtn", closed).AddComponent<Button>();
        GameObject open = Add("TreatureOpenBG", chest);
        Add("CrazyClickBtn", open).AddComponent<Button>();
        Add("GetCoinText", open).AddComponent<Text>();
        chest.AddComponent<TreasureChestManager>();

        GameObject sound = Add("SoundManager", null);
        // The AudioSource must come before SoundManager, because AddComponent calls Awake at once
        // and SoundManager's Awake fetches this AudioSource.
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>().SystemSounds =
            new[] { "Click", "PopupOpen", "Coin" }.Select(name => new AudioClip(name)).ToList();

        GameObject ui = Add("UIPop", null);
        UIPop pop = ui.AddComponent<UIPop>();
        pop.PopupObjs = new List<GameObject>();
        pop.ContinueNumbers = new List<Transform>();
        // Each popup's number is its position in PopupObjs, which is the number the open and close
        // commands take.
        for (int i = 0; i < 6; i++)
        {
            GameObject popup = Add("Popup" + i, ui);
            Add("BG", popup).AddComponent<Image>();
            GameObject inbox = Add("Inbox", popup);
            // Only popup 2 gets the tip text and six Number transforms, all at scale zero, which
            // the countdown tests watch grow.
            if (i == 2)
            {
                Add("TextTip", inbox).AddComponent<Text>();
                for (int n = 0; n < 6; n++)
                {
                    Transform number = Add("Number" + n, inbox).transform;
                    number.localScale = Vector3.zero;
                    pop.ContinueNumbers.Add(number);
                }
            }
            // Only popups 4 and 5 get a SoundSlider.
            if (i == 4 || i == 5)
            {
                Add("SoundSlider", inbox).AddComponent<Slider>();
            }
            popup.SetActive(false);
            pop.PopupObjs.Add(popup);
        }
    }

    /// <summary>
    /// A child is not added to roots, so Find can reach it only through its root's path.
    /// </summary>
    private static GameObject Add(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        if (parent == null)
        {
            roots.Add(child);
        }
        else
        {
            child.transform.SetParent(parent.transform);
        }
        return child;
    }

    /// <summary>The object at a path of names from a root, joined by '/'; null if none.</summary>
    public static GameObject Find(string path)
    {
        // The split gives at most two parts: "TreasureChest/TreatureBG/CrazyClickBtn" becomes
        // "TreasureChest" and "TreatureBG/CrazyClickBtn", and Transform.Find walks that rest.
        // Where names repeat, the first match wins.
        string[] parts = path.Split('/', 2);
        Transform root = roots.FirstOrDefault(r => r.name == parts[0])?.transform;
        return (parts.Length == 1 ? root : root?.Find(parts[1]))?.gameObject;
    }

    /// <summary>A tap on the Button at path; false, and nothing done, where it can't be tapped.</summary>
    public static bool Click(string path)
    {
        Button button = Find(path)?.GetComponent<Button>();
        // A Button under an inactive parent, or a disabled one, counts as not tappable. The tests
        // rely on that false result.
        if (button == null || !button.gameObject.activeInHierarchy || !button.enabled)
        {
            return false;
        }
        // This is printed before the listeners run, so the tap line comes before anything they
        // print.
        Console.WriteLine("tap on " + path);
        button.onClick.Invoke();
        return true;
    }

    /// <summary>Frames of 1/60 s for that long.</summary>
    public static void Wait(float seconds)
    {
        // The frame count is rounded: Wait(0.1f) runs 6 frames and Wait(0.45f) runs 27.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Host.Frame(1 / 60f);
        }
    }

    public static void Run(string line)
    {
        // An empty line gives no words, so FirstOrDefault is null and the line does nothing. The
        // argument is everything after the first word, trimmed.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        UIPop pop = Find("UIPop").GetComponent<UIPop>();
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "chest": TreasureChestManager.Instance.ShowTreature(coins => Console.WriteLine("callback got " + coins + " coins")); break;
            case "click":
                if (!Click(arg))
                {
                    Console.WriteLine("no tap: " + arg + " is inactive, disabled or no Button");
                }
                break;
            case "wait":
                // The number is parsed with the invariant culture, so "0.5" reads the same in
                // every locale.
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                // The renderer's part: the chest's fill, while it is being tapped.
                if (Find("TreasureChest/TreatureBG").activeInHierarchy)
                {
                    Print("TreasureChest/TreatureBG/treatureLight");
                }
                break;
            // A non-numeric argument makes int.Parse throw out of Run. Main does not catch it.
            case "open": pop.OpenPopup(int.Parse(arg)); break;
            case "close": pop.ClosePopup(int.Parse(arg)); break;
            case "counter": pop.ContinueCounter(); break;
            case "kill": pop.KillContinueCounter(); break;
            case "sound": pop.OnClickSound(int.Parse(arg)); break;
            // A path that finds nothing throws here.
            case "protect": pop.OnceClickProtector(Find(arg).GetComponent<Button>()); break;
            case "quit": pop.AppQuit(); break;
            case "print": Print(arg); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Prints one line of the object's state, adding the Image, Text, Slider and Button parts only
    /// where those components exist. For example: "UIPop/Popup4/Inbox/SoundSlider: active, scale
    /// (1, 1, 1), slider 0.5".
    /// </summary>
    private static void Print(string path)
    {
        GameObject target = Find(path);
        if (target == null)
        {
            Console.WriteLine(path + ": not found");
            return;
        }
        string text = path + ": " + (target.activeInHierarchy ? "active" : "inactive") + ", scale " + target.transform.localScale;
        Image image = target.GetComponent<Image>();
        if (image != null)
        {
            text += FormattableString.Invariant($", fill {image.fillAmount:0.###}, alpha {image.color.a:0.###}");
        }
        text += target.GetComponent<Text>() is Text label ? ", text \"" + label.text + "\"" : "";
        text += target.GetComponent<Slider>() is Slider slider ? FormattableString.Invariant($", slider {slider.value}") : "";
        text += target.GetComponent<Button>() is Button button ? ", Button " + (button.enabled ? "enabled" : "disabled") : "";
        Console.WriteLine(text);
    }
}
