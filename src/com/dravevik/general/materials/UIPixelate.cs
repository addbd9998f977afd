/*
 * Mesh effect for a UI Image that measures it against a smaller virtual screen of
 * screenPixelatedWidth × screenPixelatedHeight. It writes four values into UV1: the image corner's
 * fraction within a virtual pixel on each axis, and its width and height in virtual pixels. Update
 * re-dirties the vertices when the transform moves, when no camera has been found, or when the
 * camera's pixel size changes. ModifyMesh lazily finds Camera.main and the Image, and does nothing
 * until both exist.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.dravevik.general.materials
{
    [ExecuteInEditMode]
    public class UIPixelate : BaseMeshEffect
    {
        public int screenPixelatedWidth = 416;             // This is the base screen size you want to emulate
        public int screenPixelatedHeight = 234;            // This is the base screen size you want to emulate

        private Image _image;
        private Camera _camera;
        private bool _hasImage;
        private bool _hasCamera;
        private int _screenPixelWidth;
        private int _screenPixelHeight;
        private float _screenToPixelatedWidth;
        private float _screenToPixelatedHeight;
        private float _sliceScaleX;
        private float _sliceScaleY;
        private Vector3[] _corners = new Vector3[4];
        private UIVertex _uiVert;

        protected override void Awake()
        {
            base.Awake();
            graphic.SetVerticesDirty();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            graphic.SetVerticesDirty();
        }

        private void Update()
        {
            // Clearing hasChanged after dirtying means later frames re-dirty only on a new
            // transform change.
            bool force = transform.hasChanged;
            if (! force) {
                if (! _hasCamera) {
                    // With no camera yet, the vertices are dirtied every frame, so ModifyMesh
                    // keeps retrying the Camera.main lookup.
                    force = true;
                } else if (
                    _camera.pixelWidth != _screenPixelWidth
                    || _camera.pixelHeight != _screenPixelHeight
                ) {
                    force = true;
                }
            }
            if (force) {
                graphic.SetVerticesDirty();
                transform.hasChanged = false;
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (! _hasCamera) {
                _camera = Camera.main;
                _hasCamera = _camera != null;
            }
            if (! _hasImage) {
                _image = GetComponent<Image>();
                _hasImage = _image != null;
            }
            if (
                ! _hasImage
                || ! _hasCamera
            ) {
                return;
            }

            _screenPixelWidth = _camera.pixelWidth;
            _screenPixelHeight = _camera.pixelHeight;

            // This is virtual pixels per screen pixel. For example, a 1920-pixel-wide camera and a
            // 416 target give about 0.2167.
            _screenToPixelatedWidth = (float) screenPixelatedWidth / _screenPixelWidth;
            _screenToPixelatedHeight = (float) screenPixelatedHeight / _screenPixelHeight;

            // Scale Width / Scale Height.

            if (
                (_sliceScaleX == 0
                || _sliceScaleY == 0)
                && _image.sprite != null
            ) {
                // Measured once from the first sprite; a later sprite change keeps the old values.
                // With no sprite there is nothing to measure yet.
                _sliceScaleX = (_image.sprite.rect.width * 100) / _image.sprite.pixelsPerUnit;
                // Sprite size in pixels × 100 / pixelsPerUnit. A 32-pixel sprite at 100 pixels per
                // unit gives 32; at 32 pixels per unit it gives 100.
                _sliceScaleY = (_image.sprite.rect.height * 100) / _image.sprite.pixelsPerUnit;
            }

            RectTransform rectTransform = _image.rectTransform;
            // The rect's size, which stretched anchors make larger than sizeDelta.
            Vector2 size = rectTransform.rect.size;
            Vector3 lossyScale = rectTransform.lossyScale;

            float width = size.x * lossyScale.x;
            float height = size.y * lossyScale.y;
            if (_image.type == Image.Type.Sliced) {
                // For sliced images, size.x cancels out, so width becomes _sliceScaleX ×
                // lossyScale.x. The measure then follows the sprite, not the rect.
                width *= _sliceScaleX / size.x;
                height *= _sliceScaleY / size.y;
            }

            float pixelatedWidth = width * _screenToPixelatedWidth;
            float pixelatedHeight = height * _screenToPixelatedHeight;

            _image.rectTransform.GetWorldCorners(_corners);

            // The bottom-left world corner is treated as screen pixels and snapped down to the
            // virtual grid. With ratio 0.2, x = 103 gives 20.6, floored to 20, and back to 100
            // screen pixels.
            Vector3 corner = _corners[0];
            float offsetX = corner.x * _screenToPixelatedWidth;
            offsetX = Mathf.Floor(offsetX);
            offsetX /= _screenToPixelatedWidth;

            float offsetY = corner.y * _screenToPixelatedHeight;
            offsetY = Mathf.Floor(offsetY);
            offsetY /= _screenToPixelatedHeight;

            // This is the leftover in virtual pixels. For the corner at 103, (103 − 100) × 0.2 =
            // 0.6, always in the range 0 to below 1.
            float cornerDiffX = (corner.x - offsetX) * _screenToPixelatedWidth;
            float cornerDiffY = (corner.y - offsetY) * _screenToPixelatedHeight;

            Vector4 uv1 = new Vector4(
                cornerDiffX,
                cornerDiffY,
                pixelatedWidth,
                pixelatedHeight
            );
            // UV1 carries (corner offset x, corner offset y, width, height), all in virtual
            // pixels.
            vh.SetUV1(uv1);
        }
    }
}
