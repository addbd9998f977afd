// Stand-in for UnityEngine's TextAsset (Unity assets), written for this project's scripts.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset(string text)
        {
            _bytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        // stand-in only: a text asset holding these bytes (as a file read from disk).
        public TextAsset(byte[] bytes)
        {
            _bytes = bytes == null ? new byte[0] : (byte[])bytes.Clone();
        }

        public string text
        {
            get
            {
                bool bom = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF;
                return bom ? Encoding.UTF8.GetString(_bytes, 3, _bytes.Length - 3) : Encoding.UTF8.GetString(_bytes);
            }
        }

        public byte[] bytes
        {
            get { return (byte[])_bytes.Clone(); }
        }
    }
}
