// Stand-in for TextMeshPro's TMP_Text (TMPro), written for this project's scripts.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Text laid out one quad a parsed character, left to right from the local origin: each
    /// character advances fontSize * 0.5 + characterSpacing, a line break moves down
    /// fontSize + lineSpacing. The layout is rebuilt (and recoloured from color) only when the
    /// text, fontSize or spacing change, so alphas scripts write into meshInfo colors32 stay
    /// until then; setting color or alpha recolours every quad.
    /// </summary>
    public abstract class TMP_Text : Graphic
    {
        private static readonly Regex RichTextTag = new Regex(
            @"<(?:#[0-9a-f]{3,8}|/?(?:b|i|u|s|color|size|sup|sub|mark|alpha|font|material|sprite|align|cspace|indent|line-height|line-indent|link|lowercase|uppercase|smallcaps|allcaps|mspace|nobr|noparse|page|pos|rotate|space|style|voffset|width|margin|margin-left|margin-right|gradient)(?:=[^<>]*)?(?:\s[^<>]*)?)>",
            RegexOptions.IgnoreCase);

        private string _text = "";
        private float _fontSize = 36f;
        private float _characterSpacing;
        private float _lineSpacing;
        private readonly TMP_TextInfo _textInfo = new TMP_TextInfo();
        private bool _layoutDirty = true;

        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;

        public bool isRightToLeftText { get; set; }

        public string text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;
                _text = value;
                MarkLayoutDirty();
            }
        }

        public float fontSize
        {
            get { return _fontSize; }
            set { if (_fontSize != value) { _fontSize = value; MarkLayoutDirty(); } }
        }

        public float characterSpacing
        {
            get { return _characterSpacing; }
            set { if (_characterSpacing != value) { _characterSpacing = value; MarkLayoutDirty(); } }
        }

        public float lineSpacing
        {
            get { return _lineSpacing; }
            set { if (_lineSpacing != value) { _lineSpacing = value; MarkLayoutDirty(); } }
        }

        public override Color color
        {
            get { return base.color; }
            set
            {
                base.color = value;
                Recolour();
            }
        }

        /// <summary>The alpha of color; setting it recolours every quad, per-character alphas included.</summary>
        public float alpha
        {
            get { return color.a; }
            set
            {
                Color c = color;
                c.a = value;
                color = c;
            }
        }

        /// <summary>The layout of the current text (rebuilt first if the text changed).</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                if (_layoutDirty) Layout();
                return _textInfo;
            }
        }

        /// <summary>The text without its rich-text tags (b, i, color=..., size=..., #rrggbb and the like).</summary>
        public string GetParsedText()
        {
            return string.IsNullOrEmpty(_text) ? "" : RichTextTag.Replace(_text, "");
        }

        /// <summary>Pushes the edited meshInfo: the graphic's mesh is rebuilt from it in the next camera step.</summary>
        public void UpdateVertexData(TMP_VertexDataUpdateFlags flags)
        {
            SetVerticesDirty();
        }

        // The graphic's mesh: the characters' quads as they stand in meshInfo[0].
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            TMP_MeshInfo mesh = textInfo.meshInfo[0];
            vh.Clear();
            for (int v = 0; v < mesh.vertices.Length; v += 4)
            {
                for (int corner = 0; corner < 4; corner++)
                {
                    vh.AddVert(mesh.vertices[v + corner], mesh.colors32[v + corner], Vector4.zero);
                }
                vh.AddTriangle(v, v + 1, v + 2);
                vh.AddTriangle(v + 2, v + 3, v);
            }
        }

        private void MarkLayoutDirty()
        {
            _layoutDirty = true;
            SetVerticesDirty();
        }

        private void Layout()
        {
            string parsed = GetParsedText();
            int visibleCount = 0;
            foreach (char c in parsed)
            {
                if (!char.IsWhiteSpace(c)) visibleCount++;
            }
            var characters = new TMP_CharacterInfo[parsed.Length];
            var vertices = new Vector3[visibleCount * 4];
            var colors = new Color32[visibleCount * 4];
            float width = _fontSize * 0.5f;
            float x = 0f;
            float y = 0f;
            int vertex = 0;
            for (int i = 0; i < parsed.Length; i++)
            {
                char c = parsed[i];
                bool visible = !char.IsWhiteSpace(c);
                characters[i] = new TMP_CharacterInfo { character = c, isVisible = visible, materialReferenceIndex = 0, vertexIndex = vertex };
                if (c == '\n')
                {
                    x = 0f;
                    y -= _fontSize + _lineSpacing;
                    continue;
                }
                if (visible)
                {
                    vertices[vertex] = new Vector3(x, y, 0f);
                    vertices[vertex + 1] = new Vector3(x, y + _fontSize, 0f);
                    vertices[vertex + 2] = new Vector3(x + width, y + _fontSize, 0f);
                    vertices[vertex + 3] = new Vector3(x + width, y, 0f);
                    vertex += 4;
                }
                x += width + _characterSpacing;
            }
            _textInfo.characterInfo = characters;
            _textInfo.meshInfo[0].vertices = vertices;
            _textInfo.meshInfo[0].colors32 = colors;
            _layoutDirty = false;
            Recolour();
        }

        private void Recolour()
        {
            if (_layoutDirty) return; // the next Layout colours the quads
            Color32 c = color;
            Color32[] colors = _textInfo.meshInfo[0].colors32;
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = c;
            }
        }
    }
}
