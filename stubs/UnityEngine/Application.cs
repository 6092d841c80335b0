// Stands in for part of Unity's engine: Application (an Android player).
namespace UnityEngine
{
    public static class Application
    {
        // Settable: the rule tests set it (its last part is the channel).
        public static string identifier { get; set; } = "com.Company.ProductName";
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        // Stand-in: the app goes to the background (true) or comes back (false); prefs are saved on pause.
        public static void Pause(bool paused)
        {
            if (paused) PlayerPrefs.Save();
            Engine.SendPause(paused);
        }
    }
}
