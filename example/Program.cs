// The host: plays Unity's part. It loads the scene, runs frames (60 a second) and takes typed commands,
// one a line, until `quit` or the end of input. Arguments such as TestManager.characterInvinciple=true set a
// scene field before the scene starts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from standard input: Run parses each command line and can feed the scene frames,
/// messages, collisions, key presses or clicks, then reports whether the game is still running.
/// </summary>
public static class Host
{
    /// <summary>
    /// The scene is loaded once before any command. The loop stops at the end of input or when Run
    /// returns false, and an exception from one command does not stop the next.
    /// </summary>
    public static void Main(string[] args)
    {
        Scene.Load(() =>
        {
            // This runs inside Load after the components are filled and before the root is
            // activated, so an override is already in place when Awake and OnEnable run.
            foreach (string arg in args) SetField(arg);
        });
        Console.WriteLine("Scene loaded. Commands: wait S | send OBJECT METHOD [ARG] | hit A B | enter A B | key Escape | focus true/false | alert TEXT | gui LABEL | show | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Run(line)) break;
            }
            catch (Exception e)
            {
                // As Unity does: the exception is printed and the game goes on.
                if (e is TargetInvocationException) e = e.InnerException;
                Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
            }
        }
    }

    static void SetField(string assignment)
    {
        // Only the first '=' splits, so the value may itself hold '='. For
        // TestManager.characterInvinciple=true, path is TestManager and characterInvinciple, and
        // the text "true" is converted with the invariant culture to the public field's type, here
        // bool. Only the first two dotted parts are read.
        string[] parts = assignment.Split('=', 2);
        string[] path = parts[0].Split('.');
        Component target = Scene.Get(path[0]);
        FieldInfo f = target.GetType().GetField(path[1]);
        f.SetValue(target, Convert.ChangeType(parts[1], f.FieldType, CultureInfo.InvariantCulture));
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public static bool Run(string line)
    {
        // Words are split on spaces with empty entries dropped, so doubled spaces between
        // arguments give no empty words.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // rest is the line after the command word and one separator, keeping inner and trailing
        // spacing for alert and gui: for "alert  OK" it is " OK". A bare command gives an empty
        // string.
        string rest = line.TrimStart().Length > words[0].Length ? line.TrimStart().Substring(words[0].Length + 1) : "";
        switch (words[0])
        {
            case "wait":
                // Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames, and
                // "wait 0.02" rounds 1.2 down to 1.
                Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60));
                break;
            case "send":
                // Only the fourth word is passed, as parsed by Argument, so a string argument
                // cannot hold a space. A missing object prints a line and gets no message.
                Find(words[1])?.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                break;
            case "hit":
                Contact(words[1], words[2], false);
                break;
            case "enter":
                Contact(words[1], words[2], true);
                break;
            case "key":
                // The key name must match a KeyCode member exactly. One frame runs after the press
                // so the game can act on it before the next command.
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                Frames(1);
                break;
            case "focus":
                PlayerLoop.Broadcast("OnApplicationFocus", bool.Parse(words[1]));
                break;
            case "alert":
                // The label is tried as typed, then trimmed with one trailing space added, so a
                // button whose text ends in a space can be pressed by typing its text without that
                // space.
                if (!EtceteraAndroid.PressButton(rest) && !EtceteraAndroid.PressButton(rest.Trim() + " "))
                    Console.WriteLine("No alert button '" + rest + "' is shown.");
                break;
            case "gui":
                GUI.Click(rest);
                Frames(1);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
        // This is also false when the game quit by itself during the frames this command ran.
        return !Application.hasQuit;
    }

    public static void Frames(int count)
    {
        // The loop stops early once the game has quit, so a wait after quitting runs no frames.
        for (int i = 0; i < count && !Application.hasQuit; i++) PlayerLoop.RunFrame();
    }

    static object Argument(string text)
    {
        // Int is tried before bool and string: "3" gives 3, "True" gives true, and "1.5" stays the
        // string "1.5".
        if (int.TryParse(text, out int i)) return i;
        if (bool.TryParse(text, out bool b)) return b;
        return text;
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) Console.WriteLine("No active object named " + name + ".");
        return go;
    }

    /// <summary>A collision between two solid colliders, or a trigger where one collider is a trigger; of several
    /// objects named B, the one nearest to A.</summary>
    static void Contact(string nameA, string nameB, bool trigger)
    {
        // Find only checks that both names exist and prints the one that is missing; B is chosen
        // again below.
        GameObject a = Find(nameA), b = Find(nameB);
        if (a == null || b == null) return;
        // Of the active objects named B, the one nearest to A wins: with A at x -25 and two Enemy
        // objects at x -20 and -60, distances 5 and 35 pick the first.
        b = PlayerLoop.objects.Where(go => go.name == nameB && go.activeInHierarchy)
            .OrderBy(go => (go.transform.position - a.transform.position).magnitude).First();
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        // hit needs two solid colliders and enter needs at least one trigger. A missing or
        // disabled collider on either side prints the failure and sends nothing.
        if (ca == null || cb == null || !ca.enabled || !cb.enabled || (ca.isTrigger || cb.isTrigger) != trigger)
        {
            Console.WriteLine("No " + (trigger ? "trigger" : "collision") + " between " + nameA + " and " + nameB + ".");
            return;
        }
        // Each side gets the other's collider, or a Collision built from the other object, with A
        // served before B.
        if (trigger)
        {
            Send(a, "OnTriggerEnter", cb);
            Send(b, "OnTriggerEnter", ca);
        }
        else
        {
            Send(a, "OnCollisionEnter", new Collision(b));
            Send(b, "OnCollisionEnter", new Collision(a));
        }
    }

    static void Send(GameObject go, string message, object value)
    {
        // The named method is called directly by reflection on each MonoBehaviour of the object
        // that declares it, public or not, with the one value as its argument.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(mb, new[] { value });
        }
    }

    static void Show()
    {
        // Reads the game's singletons and the scene: score and diamonds, the current player if
        // there is one, open screens, non-empty texts, last animator triggers, sound, background
        // colour and the characters list.
        DiamondsManager d = DiamondsManager.Instance;
        Console.WriteLine("state " + GameManager.Instance.gameState + ", time scale " + Time.timeScale + ", score " + d.currentScore
            + ", diamonds " + d.numTotalDiamonds + " (+" + d.diamondsInCurrSession + " this run), best " + d.bestScore
            + ", ads " + (AdsManager.Instance.showAds ? "on" : "off") + (AdNetwork.bannerShown ? ", banner shown" : ""));
        PlayerBehaviour p = CharManager.Instance.GetCurrentCharPB();
        if (p != null)
            Console.WriteLine("player " + p.name + " at " + p.transform.position + ", velocity " + p.myRigidbody.velocity + ", jumps " + p.numJumps
                + (p.moving.enabled ? ", moving" : ", still") + (p.invinciple ? ", invincible" : ""));
        // Only the blank objects named by GameObject fields are listed, and only while they are
        // active.
        Console.WriteLine("open: " + string.Join(", ", Scene.Screens.Where(go => go.activeInHierarchy).Select(go => go.name)));
        GameObject[] active = PlayerLoop.objects.Where(go => go.activeInHierarchy).ToArray();
        Console.WriteLine("texts: " + string.Join(" | ", active.Select(go => go.GetComponent<Text>())
            .Where(t => t != null && t.text != "").Select(t => t.name + " " + t.text)));
        Console.WriteLine("animators: " + string.Join(" | ", active.Select(go => go.GetComponent<Animator>())
            .Where(a => a != null && a.lastTrigger != null).Select(a => a.name + " " + a.lastTrigger)));
        AudioSource sounds = SoundManager.Instance.GetComponent<AudioSource>();
        Console.WriteLine("last sound: " + (sounds.lastOneShot != null ? sounds.lastOneShot.name : "none") + ", volume " + sounds.volume);
        Console.WriteLine("background " + MusicManager.Instance.planeAnim.GetComponent<Renderer>().material.color);
        RectTransform list = ScrollRectEnsureVisible.Instance.content;
        // Each cell of the characters list prints its name followed by the names of its active
        // status objects, for example "Cell3 lockedCoverGO". Cell names hold no space, so a cell
        // with none of them active is left out.
        Console.WriteLine("characters list at " + list.anchoredPosition + ": " + string.Join(" | ", list.Cast<Transform>().Select(t => t.GetComponent<CharUIStuff>())
            .Select(c => c.name + string.Concat(new[] { c.charSelected, c.charAvailable, c.haveEnoughMoney, c.lockedCoverGO }
                .Where(go => go.activeSelf).Select(go => " " + go.name))).Where(s => s.Contains(' '))));
    }
}
