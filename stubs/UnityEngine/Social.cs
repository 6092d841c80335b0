// Stand-in for UnityEngine.Social, the social platform facade: only ShowAchievementsUI, which
// opens nothing here and is logged.
namespace UnityEngine
{
    public static class Social
    {
        public static void ShowAchievementsUI()
        {
            Debug.Log("Social.ShowAchievementsUI");
        }
    }
}
