// Stand-in for Unity's asset types UnityEngine.Sprite, TextAsset, Texture2D, Material and AudioClip (data only, nothing is drawn or played).
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        internal TextAsset(byte[] bytes) { this.bytes = bytes; }

        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes);
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }

        public int width { get; }
        public int height { get; }
        Color[] pixels;

        // There is no screen to read from, so the pixels stay as they are.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        public void Apply() { }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            mainTextureOffset = source.mainTextureOffset;
        }
    }
}
