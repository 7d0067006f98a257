/*
 * Drives the game from text commands read line by line from standard input until input ends or
 * Engine.Quit is set. Main registers the scene builders, loads the menu, and passes each line to
 * Command. Command imitates clicks, button presses, hovering, typing or slider moves, and for most
 * commands it then steps engine frames so the scripts react. An exception in a command is printed
 * and the loop goes on. Show prints the active object tree with screen positions, component
 * summaries and stored preferences.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Setup must come first, because loading a scene runs the builder stored in Engine.Scenes
        // under that scene's name.
        Scenes.Setup();
        Start("Menu");
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot do: " + line + " (" + e.Message + ")");
            }
        }
    }

    public static void Start(string scene)
    {
        SceneManager.LoadScene(scene);
        // Two frames are needed. LoadScene only records the name, the first frame's end builds the
        // scene and runs Awake, and the second frame runs Start and the first Update.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // The line splits into at most three parts, so the last part keeps its spaces: "type Name
        // Ann Lee" sets the field to "Ann Lee".
        var words = line.Split(' ', 3);
        switch (words[0])
        {
            case "click":
                Engine.Click(Number(words[1]), Number(words[2]));
                break;
            case "press":
                var buttons = Engine.Active().Where(g => g.name == words[1]).Select(g => g.GetComponent<Button>()).Where(b => b != null && b.enabled);
                // The optional count is 1-based, so "press Again 2" picks the second active,
                // enabled match in tree order. Too few matches makes ElementAt throw, and Main
                // reports it.
                buttons.ElementAt(words.Length > 2 ? int.Parse(words[2]) - 1 : 0).onClick();
                Engine.Frame();
                break;
            case "hover":
                foreach (var handler in GameObject.Find(words[1]).GetComponents<IPointerEnterHandler>())
                {
                    handler.OnPointerEnter(new PointerEventData());
                }
                Engine.Frame();
                break;
            case "leave":
                foreach (var handler in GameObject.Find(words[1]).GetComponents<IPointerExitHandler>())
                {
                    handler.OnPointerExit(new PointerEventData());
                }
                Engine.Frame();
                break;
            case "type":
                // No frame is stepped here, and when no text follows the name the field is
                // cleared.
                GameObject.Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                break;
            case "slide":
                var slider = GameObject.Find(words[1]).GetComponent<Slider>();
                slider.value = Number(words[2]);
                // The callback is called by hand after the value is set, so it sees the new value.
                // No frame follows.
                slider.onValueChanged();
                break;
            case "wait":
                // Seconds become frames at 60 per second, rounded, so "wait 0.5" runs 30 frames.
                // The loop stops early if a frame sets Quit.
                for (var i = 0; i < Math.Round(Number(words[1]) * 60) && !Engine.Quit; i++)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                break;
            case "quit":
                Engine.Quit = true;
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var g in Engine.Roots.ToList())
        {
            Show(g, "  ");
        }
        // Nothing is printed when there is no preferences file. Otherwise each line is split on
        // tabs, and the first and third fields are shown as key and value.
        foreach (var pref in File.Exists(PlayerPrefs.path) ? File.ReadAllLines(PlayerPrefs.path) : new string[0])
        {
            var parts = pref.Split('\t');
            Console.WriteLine("  PlayerPrefs " + parts[0] + " = " + parts[2]);
        }
    }

    static void Show(GameObject g, string indent)
    {
        // An inactive object hides its whole subtree, as it does in Engine.Active.
        if (!g.activeSelf)
        {
            return;
        }
        // The printed pair is the world position in screen coordinates through the main camera,
        // the same kind of coordinates that click takes.
        var p = Camera.main.WorldToScreenPoint(g.transform.position);
        Console.WriteLine(indent + g.name + " (" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")" + string.Concat(g.GetComponents<Component>().Select(Shows)));
        for (var i = 0; i < g.transform.childCount; i++)
        {
            Show(g.transform.GetChild(i).gameObject, indent + "  ");
        }
    }

    static string Shows(Component c)
    {
        switch (c)
        {
            case Text t:
                return " text \"" + t.text + "\"";
            case TextMeshProUGUI t:
                return " text \"" + t.text + "\"";
            case InputField f:
                return " text \"" + f.text + "\"";
            case Slider s:
                return " value " + s.value.ToString(CultureInfo.InvariantCulture);
            case Image i:
                return " sprite \"" + i.sprite?.name + "\"";
            case SpriteRenderer r:
                return " sprite \"" + r.sprite?.name + "\"";
            case RawImage r:
                return " texture \"" + r.texture?.name + "\" " + r.texture?.width + "x" + r.texture?.height;
            // Only a playing source is listed; a stopped one falls through to the empty default.
            case AudioSource a when a.isPlaying:
                return " music \"" + a.clip.name + "\" volume " + a.volume.ToString(CultureInfo.InvariantCulture);
            case Animator a:
                return string.Concat(a.parameters.Where(b => b.Value).Select(b => " [" + b.Key + "]"));
            default:
                return "";
        }
    }
}
