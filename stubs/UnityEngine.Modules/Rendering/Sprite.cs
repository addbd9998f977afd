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
        public Texture2D texture { get; private set; }
        public Vector2 pivot { get; private set; }

        // pivot is relative to the rect (0..1), as in Unity; it is kept here in pixels.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite.pixelsPerUnit = pixelsPerUnit;
            return sprite;
        }
    }

    public class SpriteRenderer : Renderer
    {
        private Sprite _sprite;

        public Sprite sprite
        {
            get { return _sprite; }
            set
            {
                _sprite = value;
                if (value != null && value.pixelsPerUnit > 0f)
                {
                    size = new Vector2(value.rect.width / value.pixelsPerUnit, value.rect.height / value.pixelsPerUnit);
                }
            }
        }

        public Vector2 size { get; set; }
    }
}
