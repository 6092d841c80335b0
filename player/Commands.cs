// Does Unity's part of the player's input and screen: reads commands from stdin, one per line, turns them
// into pointer input, clicks and frames, and echoes what they did on stdout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Commands
{
    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string arg = line.Substring(a[0].Length).Trim();
            try
            {
                switch (a[0])
                {
                    case "tap": Say("tap " + arg + ": " + Tap(arg)); Engine.RunFor(0.5f); break;
                    case "swipe": Swipe(F(a[1]), F(a[2]), F(a[3]), F(a[4])); Say(line + ": ok"); break;
                    case "wait": Engine.RunFor(F(a[1])); Say(line + ": ok"); break;
                    case "screen": Screen(); break;
                    case "background": Application.Pause(true); Engine.Frame(); Say(line + ": ok"); break;
                    case "foreground": Application.Pause(false); Engine.Frame(); Say(line + ": ok"); break;
                    case "quit": Quit(); return;
                    default: Say("unknown command: " + line); break;
                }
            }
            catch (Exception e)
            {
                // As in Unity, an exception in the game's code is logged and the session goes on.
                Debug.LogError(e.ToString());
                Say(line + ": error " + e.GetType().Name);
            }
        }
        Quit();
    }

    static void Quit()
    {
        PlayerPrefs.Save();
        Say("quit: ok");
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Say(string s) { Console.Out.WriteLine(s); Console.Out.Flush(); }

    // The topmost match (last in hierarchy order) among active objects named so or ending in that path.
    static string Tap(string target)
    {
        var found = new List<GameObject>();
        foreach (var root in Roots())
            foreach (var t in root.GetComponentsInChildren<Transform>())
            {
                string path = Path(t, null);
                if (path == target || path.EndsWith("/" + target)) found.Add(t.gameObject);
            }
        if (found.Count == 0) return "not found";
        for (int i = found.Count - 1; i >= 0; i--)
            if (EventSystem.Click(found[i])) return "ok";
        return "not clickable";
    }

    // Screen pixels (750x1334, origin bottom left): press at p1, move over six frames, release at p2.
    static void Swipe(float x1, float y1, float x2, float y2)
    {
        Input.SetPointer(new Vector3(x1, y1, 0f), true);
        Engine.Frame();
        for (int i = 1; i <= 6; i++)
        {
            Input.SetPointer(new Vector3(x1 + (x2 - x1) * i / 6f, y1 + (y2 - y1) * i / 6f, 0f), true);
            Engine.Frame();
        }
        Input.SetPointer(new Vector3(x2, y2, 0f), false);
        Engine.Frame();
    }

    // The visible panels (active under UIPanels, CanvasGroup not faded out) with their texts, buttons and
    // fill bars, then the labels outside the panels that show text (score texts, tip boards, pop text).
    static void Screen()
    {
        Say("screen:");
        var panels = GameObject.Find("UIPanels");
        if (panels != null)
            for (int i = 0; i < panels.transform.childCount; i++)
            {
                var panel = panels.transform.GetChild(i);
                var group = panel.GetComponent<CanvasGroup>();
                if (!panel.gameObject.activeInHierarchy || (group != null && group.alpha <= 0f)) continue;
                Say("  panel " + Name(panel));
                foreach (var text in panel.GetComponentsInChildren<Text>())
                    if (text.enabled) Say("    text " + Path(text.transform, panel) + ": " + Clean(text.text));
                foreach (var button in panel.GetComponentsInChildren<Button>())
                    Say("    button " + Path(button.transform, panel) + ": " + (button.interactable ? "interactable" : "not interactable"));
                foreach (var image in panel.GetComponentsInChildren<Image>())
                    if (image.type == Image.Type.Filled || image.fillAmount < 1f)
                        Say("    fill " + Path(image.transform, panel) + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
        Say("  world");
        foreach (var root in Roots())
        {
            foreach (var label in root.GetComponentsInChildren<TextMesh>())
                Label(label.transform, label.text);
            foreach (var text in root.GetComponentsInChildren<Text>())
                if (text.enabled && !Under(text.transform, panels)) Label(text.transform, text.text);
        }
    }

    static void Label(Transform t, string text)
    {
        if (!string.IsNullOrEmpty(text)) Say("    label " + Path(t, null) + ": " + Clean(text));
    }

    static bool Under(Transform t, GameObject ancestor)
    {
        for (; t != null; t = t.parent)
            if (ancestor != null && t.gameObject == ancestor) return true;
        return false;
    }

    static IEnumerable<GameObject> Roots()
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
            foreach (var root in SceneManager.GetSceneAt(i).GetRootGameObjects())
                if (root.activeInHierarchy) yield return root;
    }

    static string Name(Transform t) { return t.name.Replace("(Clone)", ""); }

    static string Path(Transform t, Transform under)
    {
        string path = Name(t);
        for (var p = t.parent; p != null && p != under; p = p.parent) path = Name(p) + "/" + path;
        return path;
    }

    static string Clean(string s) { return (s ?? "").Replace("\n", "\\n"); }
}
