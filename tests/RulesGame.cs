// Loads the game in-process the way the player does (its prefab and main-scene builders, Player
// assembly) for the rule tests that need the scene. Tests using it share the collection "engine".
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

static class RulesGame
{
    static readonly Assembly Player = Assembly.Load("Player");
    static bool registered;

    /// A fresh main scene run for 1 s over fresh memory prefs (or the current ones): on a first
    /// launch GameStart with the PPT pop-up on top.
    public static void Start(string identifier = "com.example.test", bool freshPrefs = true)
    {
        Engine.Reset();
        if (freshPrefs) PlayerPrefs.FilePath = null; // also empties them
        AndroidSettings.Log.Clear();
        Application.identifier = identifier;
        UnityEngine.Random.InitState(1);
        CalbeTor.ZenConfigRequest.Host = "http://127.0.0.1:9";
        // AdsManager is a plain singleton reading AdRemoved once; a restart reads it again.
        typeof(CalbeTor.AdsManager).GetField("adsInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // PanelManager is a plain singleton caching the panels of the last scene; no public reset.
        typeof(PanelManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        if (!registered)
        {
            Player.GetType("Prefabs").GetMethod("Register").Invoke(null, new object[] { false });
            var tutorial = Player.GetType("Tutorial").GetMethod("Build");
            SceneManager.Register(1, "Tutorial", () => tutorial.Invoke(null, null));
            registered = true;
        }
        Player.GetType("MainScene").GetMethod("Build").Invoke(null, null);
        Engine.RunFor(1f);
    }

    /// Closes the PPT pop-up and starts a round of the mode with its tutorial already done.
    public static Game Round(GameMode mode = GameMode.EndlessMode, string identifier = "com.example.test")
    {
        Start(identifier);
        PlayerPrefs.SetInt("Tutorial", 3);
        GameManager.Instance.model = mode;
        ClosePPT().OnPlayClick();
        Engine.RunFor(2.5f);
        return (Game)PanelManager.Instance.CurrentPanel();
    }

    public static GameStart ClosePPT()
    {
        Click("OnCloseBtnClick");
        return (GameStart)PanelManager.Instance.CurrentPanel();
    }

    /// Clicks the active object of that name under the top panel, as a tap would.
    public static bool Click(string name)
    {
        foreach (var t in PanelManager.Instance.CurrentPanel().GetComponentsInChildren<Transform>())
            if (t.name == name) return EventSystem.Click(t.gameObject);
        return false;
    }

    /// The player's swipe: screen pixels (750x1334), pressed at the first point and released at the second.
    public static void Swipe(float x1, float y1, float x2, float y2)
    {
        Player.GetType("Commands").GetMethod("Swipe", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { x1, y1, x2, y2 });
    }

    /// The Java side's activity stand-in and its listener field (the callback proxy VideoAD registered).
    public static (object activity, FieldInfo listener) ActivityListener()
    {
        var activity = typeof(AndroidJavaProxy).Assembly.GetType("UnityEngine.JavaUnityPlayer").GetField("currentActivity").GetValue(null);
        return (activity, activity.GetType().GetField("listener", BindingFlags.NonPublic | BindingFlags.Instance));
    }

    /// A board as GameManager.Goal reads it: something with a "hoop" child.
    public static GameObject Board()
    {
        var board = new GameObject("Board");
        new GameObject("hoop").transform.SetParent(board.transform, false);
        return board;
    }
}
