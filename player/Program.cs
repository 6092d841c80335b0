// The start: does Unity's part of loading the main scene and its prefabs, then runs frames of 1/60 s and
// reads commands from stdin (see Commands.cs). Options: --ai, --prefs <file>, --seed <n>, --config-server <url>.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        bool ai = false;
        // No fixed address of the code's: by default the remote config asks an unused local port and fails fast.
        CalbeTor.ZenConfigRequest.Host = "http://127.0.0.1:9";
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--ai": ai = true; break;
                case "--prefs": PlayerPrefs.FilePath = args[++i]; break;
                case "--seed": Random.InitState(int.Parse(args[++i])); break;
                case "--config-server": CalbeTor.ZenConfigRequest.Host = args[++i].TrimEnd('/'); break;
            }
        }
        Prefabs.Register(ai);
        SceneManager.Register(1, "Tutorial", Tutorial.Build);
        MainScene.Build();
        Engine.RunFor(1f);
        Commands.Run(System.Console.In);
        return 0;
    }
}
