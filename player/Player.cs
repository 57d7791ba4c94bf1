/*
 * Plays the game without a screen, driven by text commands. Start builds the manager objects under
 * a tagged Canvas and runs one frame. Each Run call splits a line into words, turns them into
 * engine input or into reflective calls on components found by name, and then prints the current
 * GameState. Find walks the Canvas children from the last one back, so the menu opened most
 * recently wins a name clash. Argument, format and invalid-operation errors in a command print a
 * line starting with "? ". Exceptions thrown inside the game code that is called print as [error]
 * lines, and the game keeps running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: builds the root scene, runs frames and turns commands into the
/// input that Unity's event system would send.
/// </summary>
public class Player
{
    /// <summary>
    /// Kept so that the show command can walk the menus under the canvas. Find looks the canvas up
    /// by tag instead.
    /// </summary>
    GameObject canvas;

    /// <summary>Builds the root scene and runs the first frame, where MenuManager opens the story.</summary>
    public void Start()
    {
        // Clearing empties the scene, the timers and the clock first, so Start can be called again
        // to build a fresh game.
        Engine.Clear();
        canvas = new GameObject("Canvas");
        // MenuManager.PushMenu and Find both reach the canvas through this tag, not through the
        // field.
        canvas.tag = "Canvas";
        canvas.AddComponent<Canvas>();

        var sound = new GameObject("SoundManager");
        sound.tag = "SoundManager";
        Build.Fill(sound.AddComponent<SoundManager>());
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("InAppPurchases").AddComponent<InAppPurchases>();
        // PushMenu instantiates menus[(int)state], so this array must hold one prefab per
        // GameState in the enum's order. MainMenu is at 0, Store at 2 and Chating at 12, thirteen
        // entries in all.
        new GameObject("MenuManager").AddComponent<MenuManager>().menus = new[]
        {
            Screens.MainMenu(), Screens.MapScene(), Screens.Store(), Screens.Mixer(), Screens.Oven(),
            Screens.CupcakeScene(), Screens.RoomCleaningScene(), Screens.TalkingScene(),
            Screens.JoggingDressUpScene(), Screens.WashingMachineScene(), Screens.CinemaScene(),
            Screens.DateDressUpScene(), Screens.Chating()
        };
        // Step keeps starting behaviours until none is left unstarted. The story screen that
        // MenuManager.Start instantiates therefore also gets its Start in this first frame.
        Engine.Step();
    }

    /// <summary>Plays one command, then prints the current GameState.</summary>
    public void Run(string line)
    {
        List<string> words = Words(line);
        // Blank lines and lines whose first word begins with # do nothing and print no state.
        if (words.Count == 0 || words[0].StartsWith("#"))
            return;
        // ArgumentOutOfRangeException is an ArgumentException, so a command that lacks a word,
        // such as click with no method, is reported with "?" like an unknown command. A bad number
        // in wait or in an int argument throws FormatException and is caught the same way. Any
        // other exception leaves Run.
        try
        {
            Play(words);
        }
        catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException)
        {
            Console.WriteLine("? " + e.Message);
        }
        // Printed after every command that was not skipped, including one that failed.
        Console.WriteLine("state: " + GameManager.Instance.currentState);
    }

    void Play(List<string> words)
    {
        // One empty event object is passed to every handler the command calls. None of its fields
        // is set here.
        var data = new PointerEventData();
        switch (words[0])
        {
            case "click":
                // The fourth word is optional. When it is absent, FirstOrDefault gives null and
                // Click looks for a method with no parameters.
                Click(Find(words[1]), words[2], words.Skip(3).FirstOrDefault());
                Engine.Step();
                break;
            case "drag":
                GameObject item = Find(words[1]);
                // With no target word, the drag only begins and ends, and no trigger message is
                // sent.
                GameObject target = words.Count > 2 ? Find(words[2]) : null;
                bool carried = false;
                Engine.SendInput<IBeginDragHandler>(item, h => h.OnBeginDrag(data));
                if (target != null)
                {
                    // The event data carries no position, so the target's position is put into
                    // Input.mousePosition before OnDrag runs.
                    Input.mousePosition = target.transform.position;
                    Engine.SendInput<IDragHandler>(item, h => h.OnDrag(data));
                    // Only an item that the drag carried onto the target touches it.
                    carried = item.transform.position == target.transform.position;
                    // Enter and Stay are sent before OnEndDrag, so the end-drag handlers run while
                    // the item touches the target. Exit is sent only after the drag has ended.
                    if (carried)
                    {
                        Engine.Touch(item, target, "OnTriggerEnter2D");
                        Engine.Touch(item, target, "OnTriggerStay2D");
                    }
                }
                Engine.SendInput<IEndDragHandler>(item, h => h.OnEndDrag(data));
                if (carried)
                    Engine.Touch(item, target, "OnTriggerExit2D");
                Engine.Step();
                break;
            case "tap":
                GameObject tapped = Find(words[1]);
                Engine.SendInput<IPointerDownHandler>(tapped, h => h.OnPointerDown(data));
                Engine.SendInput<IPointerClickHandler>(tapped, h => h.OnPointerClick(data));
                Engine.Step();
                break;
            case "wait":
                // The invariant culture makes "1.5" parse with a dot under any locale. Engine.Run
                // then steps ceil(1.5 / 0.02) = 75 frames at the default frame time.
                Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                // Prints each menu under the canvas with its subtree, the oldest menu first.
                foreach (Transform menu in Children(canvas.transform))
                    Show(menu, "");
                break;
            default:
                throw new ArgumentException("commands: click, drag, tap, wait, show");
        }
    }

    /// <summary>A button wired to a public method of one of the object's components.</summary>
    static void Click(GameObject go, string method, string arg)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            // GetMethods lists public methods, inherited ones included. The parameter count tells
            // overloads apart: zero when there is no argument word, one when there is. The first
            // component in component order that has a match is the one called.
            MethodInfo m = mb.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null)
                continue;
            // An int parameter gets the word parsed as a number, so "3" becomes 3. Any other
            // parameter gets the active object with that name from Find.
            object[] args = arg == null ? null : new object[] { m.GetParameters()[0].ParameterType == typeof(int) ? int.Parse(arg) : (object)Find(arg) };
            try
            {
                // An exception inside the game method arrives wrapped in
                // TargetInvocationException. It is printed as [error] and the command still counts
                // as played.
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("[error] " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return;
        }
        // Reached only when no component on the object has a matching method.
        throw new ArgumentException(go.name + " has no " + method);
    }

    /// <summary>An active object by name, looked for from the top menu down.</summary>
    public static GameObject Find(string name)
    {
        GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");
        // The canvas children are reversed so that the last menu added, the one on top, is
        // searched first; a menu opened over another, such as the store, wins any name they share.
        // Active untagged objects outside the canvas come last.
        IEnumerable<GameObject> all = Children(canvas.transform).Reverse().SelectMany(t => Tree(t))
            .Concat(GameObject.FindGameObjectsWithTag("Untagged"));
        // Instantiate names its copies with (Clone) appended, so a prefab's name also matches its
        // copies. The tree walk reaches inactive objects, and this filter drops them.
        GameObject found = all.FirstOrDefault(g => g.activeInHierarchy && (g.name == name || g.name == name + "(Clone)"));
        if (found == null)
            throw new ArgumentException("no active object named " + name);
        return found;
    }

    static IEnumerable<Transform> Children(Transform t)
    {
        // Copied into a list, so later changes to the children do not alter a walk that has
        // already begun.
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
    }

    static IEnumerable<GameObject> Tree(Transform t)
    {
        // Preorder: a parent comes before its children, and the children come in index order.
        return new[] { t.gameObject }.Concat(Children(t).SelectMany(Tree));
    }

    static void Show(Transform t, string indent)
    {
        // Checks activeSelf rather than activeInHierarchy. An object that is switched off is left
        // out together with its subtree, and the recursion never reaches children of such an
        // object.
        if (!t.gameObject.activeSelf)
            return;
        string line = indent + t.name;
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        if (text != null)
            line += " \"" + text.text + "\"";
        if (image != null && image.enabled)
        {
            line += image.sprite ? " [" + image.sprite.name + "]" : "";
            // Alpha and fill print only when below 1, each with at most two decimals, so an alpha
            // of 0.456 prints as "alpha 0.46".
            line += image.color.a < 1 ? " alpha " + image.color.a.ToString("0.##") : "";
            line += image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.##") : "";
        }
        // Position, scale and z rotation print only when they differ from zero, one and zero
        // respectively.
        line += t.localPosition != Vector3.zero ? " at " + Xyz(t.localPosition) : "";
        line += t.localScale != Vector3.one ? " scale " + Xyz(t.localScale) : "";
        line += t.eulerAngles.z != 0 ? " turned " + t.eulerAngles.z.ToString("0.##") : "";
        Console.WriteLine(line);
        foreach (Transform child in Children(t))
            Show(child, indent + "  ");
    }

    static string Xyz(Vector3 v)
    {
        return "(" + v.x.ToString("0.##") + ", " + v.y.ToString("0.##") + ", " + v.z.ToString("0.##") + ")";
    }

    static List<string> Words(string line)
    {
        var words = new List<string>();
        // Splitting on quotes lets a quoted name keep its spaces. For click "Play Button" Open,
        // the parts are "click ", "Play Button" and " Open", which give the words click, Play
        // Button and Open. Odd-indexed parts are the quoted ones.
        string[] parts = line.Trim().Split('"');
        for (int i = 0; i < parts.Length; i++)
        {
            if (i % 2 == 1)
                words.Add(parts[i]);
            else
                words.AddRange(parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        return words;
    }
}
