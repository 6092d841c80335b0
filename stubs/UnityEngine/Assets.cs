// Stands in for part of Unity's engine: the asset types the game holds (TextAsset, Sprite, Texture, Material, Shader).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string m_text;
        public TextAsset(string text) { m_text = text; }
        public string text { get { return m_text; } }
    }

    // A sprite is only handed around by the game; the start gets them from Resources (placeholders) or names new ones.
    public sealed class Sprite : Object { }

    public class Texture : Object { }

    public class RenderTexture : Texture { }

    public class Shader : Object { }

    public class Material : Object
    {
        public Material(Shader shader) { }
        // The camera effect's parameters; nothing here draws, so they are only accepted.
        public void SetVector(string name, Vector4 value) { }
        public void SetFloat(string name, float value) { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }
}
