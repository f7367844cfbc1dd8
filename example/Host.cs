// The host's part that the engine plays: starts at the title scene, runs frames in game time, takes
// typed commands and prints what the screen shows, one plain line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Host keeps what it last printed (the scene, the menu line and each panel's visibility), so a
/// line is printed only when something changes; the texts drawn during a frame are gathered through
/// the Text.Drawn hook and printed once by Show.
/// </summary>
public class Host
{
    /// <summary>
    /// One frame is 0.02 seconds of game time, so Wait(1) runs 50 frames.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// At 5 units a second, Walk moves the player 5 * 0.02 = 0.1 units per frame.
    /// </summary>
    public const float WalkSpeed = 5f;

    readonly Action<string> print;
    /// <summary>
    /// Gathers every Text reported as drawn since the last Show, repeats and destroyed ones
    /// included; Show filters it and then empties it.
    /// </summary>
    readonly List<Text> drawn = new List<Text>();
    /// <summary>
    /// The last visibility printed for each panel name; a name not yet present counts as hidden, so
    /// the first Show prints only the panels that are shown.
    /// </summary>
    readonly Dictionary<string, bool> panels = new Dictionary<string, bool>();
    /// <summary>
    /// The scene name and menu line last printed; a null menu means the menu was closed or never
    /// open.
    /// </summary>
    string scene, menu;

    public Host(Action<string> print)
    {
        this.print = print;
        // Reset empties the engine's scene list, so the hook and the scenes are set up after it;
        // the hook is in place before the title loads, so the title's texts are caught by the
        // first Show.
        Engine.Reset();
        Text.Drawn = drawn.Add;
        Scenes.Register();
        Engine.Load("title");
        Show();
    }

    /// <summary>wait S | key NAME | walk NAME | click NAME | slide NAME V</summary>
    public void Do(string line)
    {
        // Runs of spaces give no empty words, so a blank line does nothing.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Looks for the exact name first, then the name a copied object gets with "(Clone)", so a
        // command can reach a spawned copy by its prefab name.
        var target = w.Length > 1 ? GameObject.Find(w[1]) ?? GameObject.Find(w[1] + "(Clone)") : null;
        switch (w[0])
        {
            case "wait":
                // The invariant culture reads "0.5" the same way in every locale.
                Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                return;
            case "key":
                // The pressed key is down only during the first frame; the second frame lets what
                // it set going, such as a coroutine's next step, run before the result is printed.
                Engine.Press(Enum.Parse<KeyCode>(w[1]));
                Frame();
                Frame();
                return;
        }
        if (target == null)
        {
            print("nothing named " + (w.Length > 1 ? w[1] : "") + " (" + line + ")");
            return;
        }
        switch (w[0])
        {
            case "walk":
                Walk(target.transform);
                break;
            case "click":
                // A click fires the Button's onClick and also every IPointerClickHandler on the
                // object, so an object that has both reacts twice.
                var button = target.GetComponent<Button>();
                if (button != null) button.onClick.Invoke();
                foreach (var h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
                Frame();
                break;
            case "slide":
                target.GetComponent<Slider>().value = float.Parse(w[2], CultureInfo.InvariantCulture);
                Frame();
                break;
            default:
                print("unknown command: " + line);
                break;
        }
    }

    public void Wait(float seconds)
    {
        // Rounds seconds / Step to a whole number of frames: 0.5 s gives 25 frames, while 0.01 s
        // gives 0.5, which Math.Round rounds to even, 0, so no frame runs.
        for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
    }

    /// <summary>The player walks on the ground at walking pace toward the object, or where it was last,
    /// with a footstep every half second, while the first-person controller is enabled.</summary>
    void Walk(Transform target)
    {
        // Starts from the target's position now, so the walk keeps going to the last seen spot if
        // the target disappears on the way.
        var to = target.position;
        float step = 0f;
        // Stops after 60 seconds of game time, 3000 frames, even if the goal is not reached.
        for (int i = 0; i < 60f / Step; i++)
        {
            // The player is looked up again each frame, because a scene change or game event can
            // remove or disable it mid-walk.
            var player = UnityEngine.Object.FindObjectOfType<FirstPersonController>();
            if (player == null || !player.enabled) return;
            if (target != null) to = target.position;
            // The goal keeps the player's own height, so only horizontal distance is covered and
            // checked.
            var goal = new Vector3(to.x, player.transform.position.y, to.z);
            if (Vector3.Distance(player.transform.position, goal) < 0.01f) return;
            player.transform.position = Vector3.MoveTowards(player.transform.position, goal, WalkSpeed * Step);
            step += Step;
            // Subtracting 0.5 instead of zeroing keeps the remainder, so a footstep falls on every
            // 25th frame.
            if (step >= 0.5f)
            {
                step -= 0.5f;
                player.SendMessage("PlayedFootstep");
            }
            Frame();
        }
    }

    void Frame()
    {
        Engine.Frame(Step);
        Show();
    }

    void Show()
    {
        // The scene line is printed once per scene change; in the ending scene it adds the ending
        // number and play time from GameController.
        if (Application.loadedLevelName != scene)
        {
            scene = Application.loadedLevelName;
            print("[scene " + scene + (scene == "ending" ? ": ending " + GameController.Instance.EndingNo + ", play time " + GameController.Instance.PlayTimeString() : "") + "]");
        }
        // Distinct drops a Text drawn more than once in the frame, and null, inactive or empty
        // ones are skipped; tags are stripped and newlines become spaces, so "<b>Run</b>\nnow"
        // prints as "Run now".
        foreach (var t in drawn.Distinct().Where(t => t != null && t.gameObject.activeInHierarchy && t.text != ""))
            print(Regex.Replace(t.text, "<[^>]*>", "").Replace("\n", " "));
        drawn.Clear();

        var blackout = UnityEngine.Object.FindObjectOfType<BlackoutFilm>();
        var gameOver = UnityEngine.Object.FindObjectOfType<GameOverFilm>();
        var phantom = UnityEngine.Object.FindObjectOfType<PhantomVision>();
        Panel("blackout", blackout != null && blackout.Target.activeSelf);
        Panel("game over", gameOver != null && gameOver.Panel.activeSelf);
        Panel("bad end", gameOver != null && gameOver.BadEndPanel.activeSelf);
        Panel("phantom vision", phantom != null && phantom.Target.activeSelf);

        var items = UnityEngine.Object.FindObjectOfType<ItemListPanel>();
        var hearts = UnityEngine.Object.FindObjectOfType<HeartList>();
        // The menu line exists only while an ItemListPanel is found, and it lists item icons and
        // hearts by their shortened child names.
        string now = items == null ? null : "[menu] items: " + Children(items.transform, "ItemIcon") + " | hearts: " + Children(hearts.transform, "Heart");
        // Prints only when the line changes, and "[menu closed]" when it goes from a line to null.
        if (now != menu && (now != null || menu != null)) print(now ?? "[menu closed]");
        menu = now;
    }

    void Panel(string name, bool shown)
    {
        // TryGetValue leaves was false for a name not yet seen.
        panels.TryGetValue(name, out var was);
        if (was != shown) print("[" + name + (shown ? " shown]" : " hidden]"));
        panels[name] = shown;
    }

    static string Children(Transform parent, string prefix)
    {
        var names = new List<string>();
        // Strips "(Clone)" and the prefix from each child name, so "ItemIconKey1(Clone)" with
        // prefix "ItemIcon" becomes "Key1".
        for (int i = 0; i < parent.childCount; i++) names.Add(parent.GetChild(i).name.Replace("(Clone)", "").Replace(prefix, ""));
        return string.Join(" ", names);
    }
}
