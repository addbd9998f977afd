// Stand-in for UnityEngine.UI's Image (Unity UI), written for this project's scripts.
namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity, sprite and type never change the mesh here: it stays Graphic's one quad.
    /// </summary>
    public class Image : Graphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1
        }

        private Sprite _sprite;
        private Type _type = Type.Simple;

        public Sprite sprite
        {
            get { return _sprite; }
            set
            {
                if (_sprite != value)
                {
                    _sprite = value;
                    SetVerticesDirty();
                }
            }
        }

        public Type type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    SetVerticesDirty();
                }
            }
        }
    }
}
