// Stands in for part of Unity's engine: LayerMask and the project's layer names (settable by the start).
namespace UnityEngine
{
    public struct LayerMask
    {
        private static string[] s_names = Defaults();

        private static string[] Defaults()
        {
            string[] n = new string[32];
            n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI";
            return n;
        }

        // Stand-in: the layer table, index = layer number (null or "" = unnamed); at most 32 entries.
        public static void SetLayerNames(string[] names)
        {
            s_names = new string[32];
            for (int i = 0; i < names.Length && i < 32; i++) s_names[i] = names[i];
        }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < 32; i++) if (!string.IsNullOrEmpty(s_names[i]) && s_names[i] == layerName) return i;
            return -1;
        }
    }
}
