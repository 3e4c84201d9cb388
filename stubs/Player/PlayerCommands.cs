// Stand-in for the phone's screen and fingers: turns typed commands into frames, touches, button presses
// and keys, and prints what a person would see (canvases coming and going, score popups, the screen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class PlayerCommands
{
    static readonly List<BaseCanvas> shown = new List<BaseCanvas>();
    static readonly HashSet<TextMeshScript> popups = new HashSet<TextMeshScript>();

    /// <summary>Runs one command line; false once the game has quit.</summary>
    public static bool Run(string line)
    {
        string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return true;
        if (GoogleMobileAd.IsFullScreenAdOpen && p[0] == "key")
        {
            GoogleMobileAd.CloseFullScreenAd(false);
            return true;
        }
        if (GoogleMobileAd.IsFullScreenAdOpen && (p[0] == "tap" || p[0] == "drag" || p[0] == "click"))
        {
            HostLog.Write("[ad] covers the screen: " + line);
            return true;
        }
        switch (p[0])
        {
            case "wait":
                Wait(Number(p[1]));
                break;
            case "tap":
                Touch(new Vector2(Number(p[1]), Number(p[2])), TouchPhase.Began);
                Touch(new Vector2(Number(p[1]), Number(p[2])), TouchPhase.Ended);
                break;
            case "drag":
                Vector2 from = new Vector2(Number(p[1]), Number(p[2])), to = new Vector2(Number(p[3]), Number(p[4]));
                Touch(from, TouchPhase.Began);
                for (int i = 1; i <= 10; i++) Touch(from + (to - from) * (i / 10f), TouchPhase.Moved);
                PrintAim();
                Touch(to, TouchPhase.Ended);
                break;
            case "click":
                Click(string.Join(" ", p.Skip(1)));
                break;
            case "key":
                Input.QueueKeyDown(KeyCode.Escape);
                Frame();
                break;
            case "pause":
            case "resume":
                EngineHost.SendApplicationPause(p[0] == "pause");
                HostLog.Write(p[0] == "pause" ? "[app] to the background" : "[app] back");
                Frame();
                break;
            case "answer":
                Answer(p[1]);
                break;
            case "screen":
                Console.Write(ScreenText());
                break;
            case "quit":
                return false;
            default:
                HostLog.Write("[player] unknown command: " + line);
                break;
        }
        return !Application.QuitRequested;
    }

    public static void Frame()
    {
        EngineHost.Step();
        Watch();
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds && !Application.QuitRequested; t += EngineHost.FrameTime) Frame();
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static void Touch(Vector2 position, TouchPhase phase)
    {
        Input.QueueTouch(position, phase, 0);
        Frame();
    }

    static void Answer(string answer)
    {
        if (AndroidRateUsPopUp.Current == null)
        {
            HostLog.Write("[player] no rate popup is open");
            return;
        }
        AndroidRateUsPopUp.Current.Answer(answer == "rate" ? AndroidDialogResult.RATED : answer == "remind" ? AndroidDialogResult.REMIND_PRESSED : AndroidDialogResult.DECLINE_PRESSED);
        Frame();
    }

    /// <summary>Presses a button of the topmost shown canvas (a popup covers those under it), by name, "Parent/Name" or its words.</summary>
    public static bool Click(string name)
    {
        // Here the topmost canvas is simply the one shown last. In Unity, which canvas is on top
        // depends on the canvases' sorting order, not on the order they appeared.
        BaseCanvas top = shown.LastOrDefault();
        Button button = top == null ? null : Buttons(top.transform).FirstOrDefault(b => Path(b.transform).EndsWith("/" + name) || Caption(b) == name);
        if (button == null)
        {
            HostLog.Write("[click] no button " + name + " on screen");
            return false;
        }
        string why = !top.GetComponent<GraphicRaycaster>().enabled ? "the screen is not taking touches yet"
            : !button.interactable ? "it is disabled"
            : Covered(button.transform) ? "it is covered" : null;
        HostLog.Write("[click] " + name + (why == null ? "" : " ignored: " + why));
        if (why != null) return false;
        button.Press();
        Frame();
        return true;
    }

    // Touches land on what is drawn last: an active plain image after a button among its siblings covers it.
    static bool Covered(Transform button)
    {
        // Here any active Image sibling drawn after the button counts, wherever it sits. In Unity
        // a touch is stopped only by a raycast-target graphic that actually overlaps the touch
        // point.
        Transform parent = button.parent;
        bool after = false;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform sibling = parent.GetChild(i);
            if (sibling == button) after = true;
            else if (after && sibling.gameObject.activeSelf && sibling.GetComponent<Image>() != null && sibling.GetComponent<Button>() == null) return true;
        }
        return false;
    }

    static IEnumerable<Button> Buttons(Transform t)
    {
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeSelf) continue;
            Button button = child.GetComponent<Button>();
            if (button != null) yield return button;
            foreach (Button inner in Buttons(child)) yield return inner;
        }
    }

    // A button's own words: its "Text" child, or the "Name" of a list item.
    static string Caption(Button button)
    {
        Transform caption = button.transform.Find("Text") ?? button.transform.Find("Name");
        return caption != null && caption.gameObject.activeSelf ? caption.GetComponent<Text>().text : "";
    }

    static string Path(Transform t)
    {
        return (t.parent == null ? "" : Path(t.parent)) + "/" + t.name;
    }

    /// <summary>Prints canvases as they come and go and score popups as they appear.</summary>
    static void Watch()
    {
        if (GameManager.Current == null) return;
        CanvasManager cm = GameManager.Current.canvasManager;
        foreach (var field in typeof(CanvasManager).GetFields())
        {
            BaseCanvas canvas = (BaseCanvas)field.GetValue(cm);
            bool active = canvas != null && canvas.gameObject.activeSelf;
            if (active && !shown.Contains(canvas))
            {
                shown.Add(canvas);
                HostLog.Write("[screen] " + field.Name + " shown");
            }
            else if (!active && shown.Remove(canvas))
            {
                HostLog.Write("[screen] " + field.Name + " hidden");
            }
        }
        foreach (TextMeshScript popup in UnityEngine.Object.FindObjectsOfType<TextMeshScript>())
        {
            if (popups.Add(popup)) HostLog.Write("[popup] " + popup.textMeshComponent.text);
        }
        popups.RemoveWhere(p => p == null);
    }

    public static void ResetForScene()
    {
        shown.Clear();
        popups.Clear();
    }

    // While the ball is aimed: how far its hoop turned and how many dots of the path show.
    static void PrintAim()
    {
        PlayerManager ball = GameManager.Current.activePlayerManager;
        if (ball == null || ball.playerStatus != PlayerStatus.Aiming) return;
        float turn = ball.transform.parent.eulerAngles.z;
        GameObject path = GameObject.Find("ProjectileContainer");
        HostLog.Write(string.Format(CultureInfo.InvariantCulture, "[aim] hoop turned {0:0}°, {1} dots", turn > 180 ? turn - 360 : turn,
            path == null ? 0 : path.transform.Cast<Transform>().Count(d => d.gameObject.activeSelf)));
    }

    /// <summary>What is on screen: the shown canvases with their texts and buttons, the score, gems and the ball.</summary>
    public static string ScreenText()
    {
        var text = new StringBuilder();
        GameManager gm = GameManager.Current;
        foreach (BaseCanvas canvas in shown)
        {
            text.AppendLine("== " + canvas.name + (canvas.GetComponent<GraphicRaycaster>().enabled ? "" : " (appearing)"));
            Describe(canvas.transform, text);
        }
        text.AppendLine(string.Format(CultureInfo.InvariantCulture, "score: {0}  gems: {1}  best: {2}{3}", gm.Score, gm.gemManager.GemCount,
            gm.statsManager.HighScore, Time.timeScale == 0 ? "  (paused)" : ""));
        PlayerManager ball = gm.activePlayerManager;
        text.AppendLine(ball == null ? "ball: none" : string.Format(CultureInfo.InvariantCulture, "ball: ({0:0.0}, {1:0.0}) {2}{3}",
            ball.transform.position.x, ball.transform.position.y, ball.playerStatus, ball.transform.parent == null ? "" : " in " + ball.transform.parent.name)
            + ", wears " + string.Join(" ", new[] { gm.costumeManager.charMat.mainTexture.name }.Concat(ball.costumesObject.transform.Cast<Transform>()
                .Where(a => a.gameObject.activeSelf).Select(a => a.name))));
        var hoops = new StringBuilder();
        foreach (Transform hoop in GameObject.Find("Hoops").transform)
            if (hoop.gameObject.activeSelf && hoop.GetComponent<Hoop>() != null)
                hoops.Append(string.Format(CultureInfo.InvariantCulture, " {0} ({1:0.0}, {2:0.0}){3}", hoop.name, hoop.position.x, hoop.position.y, hoop.GetComponentInChildren<Gem>() != null ? " gem" : ""));
        if (hoops.Length > 0) text.AppendLine("hoops:" + hoops);
        Level level = gm.levelManager.activeLevel;
        if (level != null && level.ID > 0)
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "level {0} (target {1}): {2} sections to go{3}", level.ID, level.levelScore, level.sectionList.Count,
                level.sectionList.Count == 0 ? "" : string.Format(CultureInfo.InvariantCulture, ", the next end line at y {0:0.0}", level.activeSection.EndPositionYRelativeToWorld)));
        if (AndroidRateUsPopUp.Current != null) text.AppendLine("popup: rate us (answer rate|remind|decline)");
        text.AppendLine("walls: " + (gm.wallMaterial.mainTexture == null ? "plain" : gm.wallMaterial.mainTexture.name));
        text.AppendLine("view: " + gm.mainCamera.pixelRect);
        return text.ToString();
    }

    static void Describe(Transform t, StringBuilder text)
    {
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeSelf) continue;
            Button button = child.GetComponent<Button>();
            Text label = child.GetComponent<Text>();
            if (button != null)
            {
                string name = child.parent.name.StartsWith("CharWindow") || child.parent.name.StartsWith("PackWindow") ? child.parent.name + "/" + child.name : child.name;
                text.Append("  [" + name + "]");
                if (Caption(button) != "") text.Append(" \"" + Caption(button) + "\"");
                Image icon = child.Find("Icon") != null ? child.Find("Icon").GetComponent<Image>() : button.image;
                if (icon != null && icon.sprite != null) text.Append(" (" + icon.sprite.name + ")");
                if (!button.interactable) text.Append(" (disabled)");
                if (Covered(child)) text.Append(" (covered)");
                if (child.Cast<Transform>().Any(c => c.gameObject.activeSelf && c.GetComponent<ParticleSystem>() != null)) text.Append(" (shining)");
                text.AppendLine();
                continue;
            }
            if (label != null && label.text != "") text.AppendLine("  " + child.name + ": " + label.text);
            if (child.GetComponent<Tutorial>() != null || child.GetComponent<Tutorial2>() != null) text.AppendLine("  " + child.name + " (image)");
            Describe(child, text);
        }
    }
}
