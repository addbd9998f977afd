// Stand-in for UnityEngine's Sprite and SpriteRenderer (Unity 2D), written for this project's scripts.
namespace UnityEngine
{
    public class Sprite : Object
    {
        // stand-in only: a blank placeholder sprite (no texture, empty rect, 100 pixels per unit).
        public Sprite()
        {
            pixelsPerUnit = 100f;
        }

        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite sprite = new Sprite();
            sprite.rect = rect;
            sprite.pixelsPerUnit = pixelsPerUnit;
            return sprite;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Vector2 size { get; set; }
    }
}
