// The engine player's part, and no more: it registers the game's two scenes, loads Intro, and runs the
// frame loop on commands typed on standard input, one a line (a click presses the button that shows with that
// label); after each it prints what the screen shows.
//   dotnet run --project examples/Player -- [--prefs FILE] [--ranking URL]
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Player
{
    /// <summary>
    /// Each frame advances the host by 1/60 s, so "wait 1.5" runs Round(1.5 * 60) = 90 frames.
    /// </summary>
    const float FrameTime = 1f / 60f;

    /// <summary>
    /// Prints the screen once at start and then after each non-blank line. A failing command prints
    /// "? " and its message and the loop goes on, so one bad line doesn't end the session; end of
    /// input returns 0.
    /// </summary>
    public static int Main(string[] args)
    {
        Start(args);
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            try
            {
                Run(line.Trim());
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + e.Message);
            }
            Console.WriteLine(Screen());
        }
        return 0;
    }

    public static void Start(string[] args)
    {
        // Used when no --prefs pair is given.
        string prefs = "player.prefs";
        // Arguments are read in pairs, and unknown flags are skipped. A trailing flag without a
        // value is ignored: ["--prefs"] alone leaves "player.prefs".
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            // Set before any scene loads, since GameScene reads it only when the Game scene is
            // built.
            if (args[i] == "--ranking") GameScene.rankingServerUrl = args[i + 1];
        }
        PlayerPrefs.Open(prefs);
        Host.RegisterScene("Intro", IntroScene.Build);
        Host.RegisterScene("Game", GameScene.Build);
        Host.LoadScene("Intro");
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(FrameTime);
    }

    public static void Run(string command)
    {
        // At most three words, so "type" keeps the spaces in its text: "type NickInput a b" gives
        // words[2] = "a b".
        string[] words = command.Split(new[] { ' ' }, 3);
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse the same in any locale; 0.5 s becomes 30
                // frames.
                Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60f));
                break;
            case "key":
                Host.PressKey(words[1]);
                Frames(3);
                break;
            case "swipe":
                Swipe(words[1]);
                break;
            case "drag":
                // When no home layout exists, the result is null and the next line throws; Main
                // reports that and goes on.
                InterfaceLayoutHome home = (InterfaceLayoutHome)UnityEngine.Object.FindObjectOfType(typeof(InterfaceLayoutHome));
                home.charSelectionScrollView.Drag(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0f, 0f));
                // Thirty frames, half a second at FrameTime, run after the drag.
                Frames(30);
                break;
            case "click":
                // Skips "click " so the label may hold spaces, as in "click JOGAR DE NOVO". A bare
                // "click" makes Substring throw, and Main reports it.
                Click(command.Substring(6));
                Frames(1);
                break;
            case "type":
                // Sets the label's text directly; with no text given, it becomes empty.
                Find(words[1]).GetComponent<UILabel>().text = words.Length > 2 ? words[2] : string.Empty;
                Frames(1);
                break;
            case "show":
                // Does nothing; Main prints the screen after it anyway.
                break;
            default:
                throw new ArgumentException("unknown command: " + words[0]);
        }
    }

    // A touch that moves 200 pixels; each phase is held two frames, so a fixed step sees it too
    static void Swipe(string direction)
    {
        // An unknown direction leaves end equal to start, giving a touch without movement.
        Vector2 start = new Vector2(480f, 320f);
        Vector2 end = start;
        if (direction == "left") end.x -= 200f;
        if (direction == "right") end.x += 200f;
        if (direction == "up") end.y += 200f;
        if (direction == "down") end.y -= 200f;
        TouchPhase[] phases = { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended };
        foreach (TouchPhase phase in phases)
        {
            for (int i = 0; i < 2; i++)
            {
                // Began is at start, while Moved and Ended are at end; six frames in all.
                Host.SetTouch(new Touch { position = phase == TouchPhase.Began ? start : end, phase = phase });
                Frames(1);
            }
        }
    }

    // A press of the button whose label reads text among those that show, where its collider, if any, is on
    static void Click(string text)
    {
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
        {
            UILabel label = (UILabel)o;
            // The button is looked up from the label upward, so the label may sit anywhere below
            // it.
            UIButton button = NGUITools.FindInParents<UIButton>(label.transform);
            if (button == null || label.text != text || !Visible(label)) continue;
            Collider collider = button.GetComponent<Collider>();
            // A button without a collider can still be pressed; only a disabled collider rules it
            // out.
            if (collider != null && !collider.enabled) continue;
            // The first match wins; when labels repeat, the order that FindObjectsOfType returns
            // decides.
            button.gameObject.SendMessage("OnClick");
            return;
        }
        throw new ArgumentException("no button " + text);
    }

    /// <summary>
    /// Returns the first object with this exact name; duplicate names give whichever is found
    /// first.
    /// </summary>
    public static GameObject Find(string name)
    {
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            if (o.name == name) return (GameObject)o;
        }
        throw new ArgumentException("no object named " + name);
    }

    // A widget shows when it is enabled, active, and every tweener above it has slid in
    public static bool Visible(Behaviour widget)
    {
        if (!widget.enabled || !widget.gameObject.activeInHierarchy) return false;
        for (Transform t = widget.transform; t != null; t = t.parent)
        {
            foreach (UITweener tween in t.gameObject.GetComponents<UITweener>())
            {
                // Any tweener on the widget or on an ancestor with a factor at or below zero hides
                // it, even when others are above zero.
                if (tween.factor <= 0f) return false;
            }
        }
        return true;
    }

    public static string Screen()
    {
        // Null outside the Game scene, so the header falls back to "Intro".
        InterfaceController ui = (InterfaceController)UnityEngine.Object.FindObjectOfType(typeof(InterfaceController));
        List<string> labels = new List<string>();
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
        {
            UILabel label = (UILabel)o;
            if (label.text.Length > 0 && Visible(label)) labels.Add(label.text);
        }
        List<string> sprites = new List<string>();
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UISprite)))
        {
            UISprite sprite = (UISprite)o;
            if (sprite.spriteName.Length > 0 && Visible(sprite)) sprites.Add(sprite.spriteName);
        }
        List<string> sounds = new List<string>();
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
        {
            AudioSource source = (AudioSource)o;
            // Only sources named "AudioController" count, and each is listed by its clip's name.
            if (source.isPlaying && source.name == "AudioController") sounds.Add(source.clip.name);
        }
        return "== " + (ui != null ? ui.GetCurrentLayout().ToString() : "Intro") + "\n"
            + "labels: " + string.Join(" | ", labels) + "\n"
            + "sprites: " + string.Join(" | ", sprites) + "\n"
            + "overlay: " + string.Join(" | ", Host.GuiLabels) + "\n"
            + "music: " + string.Join(" | ", sounds)
            + (ui != null && ui.GetCurrentLayout() == LayoutScreen.Game ? Track() : string.Empty);
    }

    static readonly string[] TrackTags = {
        "Tag_GameCoin", "Tag_GameWall", "Tag_GameWallSlide", "Tag_Ball", "Tag_Special_Jump", "Tag_Special_Magnet",
        "Tag_Special_Slowdown", "Tag_Special_2x", "Tag_Special_Blocker"
    };

    // The renderer's plain stand-in for a run: the player, and what the level has laid in each lane up to 40 ahead
    static string Track()
    {
        CharController player = Singleton<CharController>.Instance;
        // The first match wins: dead, then sliding, then airborne, then running.
        string state = player.IsDead() ? "dead" : player.IsSliding() ? "slides" : !player.IsGrounded() ? "in the air" : "runs";
        // The run's direction, the lanes' right, and a point of the middle lane (the level is 564 x 944)
        Vector3 forward = Vector3.forward;
        Vector3 middle = Vector3.zero;
        // ForwardZ has no case and keeps forward (0, 0, 1) with the middle point at the origin.
        switch (player.GetCurrentLevelDirection())
        {
            case LevelDirection.ForwardX: forward = Vector3.right; middle = new Vector3(0f, 0f, 944f); break;
            case LevelDirection.NegativeZ: forward = Vector3.back; middle = new Vector3(564f, 0f, 0f); break;
            case LevelDirection.NegativeX: forward = Vector3.left; break;
        }
        // A quarter turn clockwise seen from above: forward (0, 0, 1) gives right (1, 0, 0), and
        // (1, 0, 0) gives (0, 0, -1).
        Vector3 right = new Vector3(forward.z, 0f, -forward.x);
        SortedList<float, string>[] lanes = { new SortedList<float, string>(), new SortedList<float, string>(), new SortedList<float, string>() };
        foreach (string tag in TrackTags)
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            {
                Vector3 position = go.transform.position;
                float ahead = Dot(position - player.transform.position, forward);
                // The sideways offset over the 5 lane spacing, rounded, plus 1: -5 gives 0 (Left),
                // 0 gives 1, 5 gives 2, and 3 rounds 0.6 to 1, so it also gives 2.
                int lane = (int)Math.Round(Dot(position - middle, right) / 5f) + 1;
                // Skips what is behind, what is past 40, what is outside the three lanes, and a
                // second object at exactly the same distance in one lane, because SortedList keys
                // are unique.
                if (ahead < 0f || ahead > 40f || lane < 0 || lane > 2 || lanes[lane].ContainsKey(ahead)) continue;
                // Keeps the name up to the first "(": "moeda(Clone)" at 12.4 reads "moeda 12". The
                // values come out sorted by distance.
                lanes[lane].Add(ahead, go.name.Split('(')[0] + " " + (int)Math.Round(ahead));
            }
        }
        return "\nplayer: " + player.GetCurrentLane() + ", " + state + "\nahead: Left: " + string.Join(", ", lanes[0].Values)
            + " | Middle: " + string.Join(", ", lanes[1].Values) + " | Right: " + string.Join(", ", lanes[2].Values);
    }

    static float Dot(Vector3 a, Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }
}
