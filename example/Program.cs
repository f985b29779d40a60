// The host's part, that Unity plays in the real game: builds the scenes "title" and "main" as Unity would
// load them, runs the frames, and turns typed lines into clicks and keys. The speaker's ticks are printed lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Lists the commands that Do accepts. The list is repeated in every reply to a line it does
    /// not recognise.
    /// </summary>
    const string Help = "click, up, down, start, play, answer, wait SECONDS";

    /// <summary>
    /// Holds the labels made by Label in the order they were made, which is the order Screen prints
    /// them. Loading a scene clears the engine's objects but not this list, so each scene builder
    /// empties it first.
    /// </summary>
    static readonly List<Text> texts = new List<Text>();

    // The buttons: the object the press needs, and its onClick.
    static readonly Dictionary<string, (string name, Action<GameObject> onClick)> buttons = new Dictionary<string, (string, Action<GameObject>)>
    {
        ["start"] = ("Start", button => button.GetComponent<Botton>().SwitchScene()),
        ["play"] = ("Play", button => button.GetComponent<Playback>().OnClick()),
        ["answer"] = ("Answer", button => button.GetComponent<answer_1>().OnClick()),
    };

    /// <summary>
    /// Reads lines until standard input ends, when ReadLine gives null, and prints the screen after
    /// each one.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine($"{Load()}\n({Help})");
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Do(line));
    }

    /// <summary>Registers the scenes and loads the title.</summary>
    public static string Load()
    {
        // Scenes must be registered before LoadScene, because LoadScene only records the name. The
        // scene is built when the next frame ends.
        SceneManager.Register("title", Title);
        SceneManager.Register("main", MainScene);
        SceneManager.LoadScene("title");
        // The title scene is built and started at the end of this frame, so Screen then shows its
        // labels.
        Engine.Frame();
        return Screen();
    }

    /// <summary>Plays one typed line and returns the screen after it.</summary>
    public static string Do(string line)
    {
        // Extra spaces are dropped. An empty line gives a null first word, which falls through to
        // the unknown reply.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // Click, up and down only set input. The frame run below reads that input, and the
            // input is cleared when that frame ends.
            case "click": Input.Click(); break;
            case "up": Input.Press(KeyCode.UpArrow); break;
            case "down": Input.Press(KeyCode.DownArrow); break;
            // Needs exactly one number, read with invariant culture so that "wait 0.5" parses
            // under any locale. A bare or malformed "wait" falls through to the unknown reply. Run
            // turns seconds into rounded frames, so "wait 0.014" gives 1.4, which rounds to 1
            // frame.
            case "wait" when words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                Engine.Run(seconds);
                // Returns here without the extra frame that the other commands run.
                return Screen();
            case string name when buttons.TryGetValue(name, out var button):
                // Find only sees active objects, so a button that is hidden or belongs to the
                // other scene gets the "not there" reply, and no frame runs.
                var found = GameObject.Find(button.name);
                if (found == null) return $"the {name} button is not there";
                // The mouse click is set before onClick runs, so scripts polling the mouse in the
                // following frame also see this press.
                Input.Click();
                button.onClick(found);
                break;
            default: return $"unknown: '{line}' ({Help})";
        }
        Engine.Frame();
        return Screen();
    }

    static string Screen()
    {
        // Keeps only labels that are enabled, on active objects and with non-empty text.
        var lines = texts.Where(t => t.enabled && t.gameObject.activeSelf && !string.IsNullOrEmpty(t.text)).Select(t => t.text).ToList();
        // The status line appears only while the active "omori" object exists. It prints the
        // curtain positions, the weight position and the needle angle. The angle is turned from
        // 0..360 into -180..180, so 350 prints as -10.0.
        if (GameObject.Find("omori") is GameObject weight)
        {
            // Assumes the needle and both curtains exist whenever "omori" does, as MainScene
            // builds them together.
            float needle = GameObject.Find("metoro's hari").transform.localEulerAngles.z;
            lines.Add(FormattableString.Invariant(
                $"curtains {GameObject.Find("CurtainL").transform.position.x:0.00} {GameObject.Find("CurtainR").transform.position.x:0.00}, weight {weight.transform.position.y:0.00}, needle {(needle > 180 ? needle - 360 : needle):0.0}°"));
        }
        return string.Join("\n", lines);
    }

    /// <summary>
    /// Registers the label in texts so Screen can print it. A label made with enabled false stays
    /// hidden until a script enables it.
    /// </summary>
    static Text Label(string name, string text, bool enabled = true)
    {
        var label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        label.enabled = enabled;
        texts.Add(label);
        return label;
    }

    static void Title()
    {
        // Without this, the labels of the previous scene would still be printed.
        texts.Clear();
        Label("Title", "メトロノームのテンポを当てよう");
        new GameObject("Start").AddComponent<Botton>();
        Label("StartLabel", "[start]");
    }

    static void MainScene()
    {
        texts.Clear();
        var metronome = new GameObject("Metoronom");
        metronome.AddComponent<AudioSource>();
        // The clip is named "tick", which is the name the tests look for in the printed "♪ tick"
        // lines.
        metronome.AddComponent<metoronom>().audioClip = new AudioClip { name = "tick" };
        new GameObject("metoro's hari").AddComponent<hari>();

        var text1 = Label("text1", "カーテンの向こうでメトロノームが鳴ります");
        var text2 = Label("text2", "テンポをよく聞こう");
        var hint = Label("hint", "クリックで進む");
        // text3 starts disabled, and Text4 and Text5 start empty. Screen therefore skips all three
        // until a script fills or enables them.
        var text3 = Label("text3", "", false);
        var text4 = Label("Text4", "");
        var text5 = Label("Text5", "");

        var answerButton = new GameObject("Answer");
        var answer = answerButton.AddComponent<answer_1>();
        (answer.text3, answer.Text4, answer.Text5) = (text3, text4, text5);
        var playButton = new GameObject("Play");
        var playback = playButton.AddComponent<Playback>();
        (playback.answer, playback.playbackButton) = (answerButton, playButton);

        var weight = new GameObject("omori").AddComponent<omori>();
        (weight.answer, weight.PlayBack, weight.text3) = (answerButton.AddComponent<Button>(), playButton, text3);

        var canvas = new GameObject("Canvas");
        var hide = canvas.AddComponent<Button_answer>();
        (hide.answer, hide.Text4, hide.Text5) = (answerButton, text4, text5);
        var story = canvas.AddComponent<story_move>();
        (story.ans, story.answer_after, story.Play) = (answerButton, answerButton, playButton);
        (story.text1, story.text2, story.text5) = (text1, text2, text5);
        // The text field of text_hyouzi_hihyouzi is not public, so the hint label is set through
        // reflection. GetField gives null, and the SetValue call then throws, if no such instance
        // field exists.
        typeof(text_hyouzi_hihyouzi).GetField("text", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(canvas.AddComponent<text_hyouzi_hihyouzi>(), hint);

        // The curtains start at x -5 and 5, the positions the status line shows first.
        new GameObject("CurtainL").AddComponent<katen_sin>().transform.position = new Vector3(-5, 0, 0);
        new GameObject("CurtainR").AddComponent<katen_sin>().transform.position = new Vector3(5, 0, 0);
    }
}
