// Stand-in for UnityEngine's Camera and DepthTextureMode (Unity rendering), written for this project's scripts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [System.Flags]
    public enum DepthTextureMode
    {
        None = 0
    }

    // Nothing is drawn: each frame's camera step sends OnPreCull, OnPostRender and OnRenderImage
    // to the components of every enabled camera's object, as the renderer would.
    public class Camera : Behaviour
    {
        private const float FieldOfView = 60f;
        private RenderTexture _image;

        static Camera()
        {
            StandInEngine.CameraStep += RenderAll;
        }

        public RenderTexture targetTexture { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }

        public int pixelWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        public int pixelHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        // stand-in only: the shader and tag last given to SetReplacementShader.
        public Shader replacementShader { get; private set; }
        public string replacementTag { get; private set; }

        // The enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in StandInEngine.AllGameObjects)
                {
                    if (go.activeInHierarchy && go.CompareTag("MainCamera"))
                    {
                        foreach (Camera camera in go.GetComponents<Camera>())
                        {
                            if (camera.enabled)
                            {
                                return camera;
                            }
                        }
                    }
                }
                return null;
            }
        }

        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            replacementShader = shader;
            this.replacementTag = replacementTag;
        }

        // A perspective view (60 degrees high): z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * Mathf.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * pixelWidth / pixelHeight;
            Vector3 local = new Vector3(
                (position.x / pixelWidth * 2f - 1f) * halfWidth,
                (position.y / pixelHeight * 2f - 1f) * halfHeight,
                position.z);
            return transform.position + transform.rotation * local;
        }

        private static void RenderAll()
        {
            List<Camera> cameras = new List<Camera>();
            foreach (GameObject go in StandInEngine.AllGameObjects.ToList())
            {
                if (go.activeInHierarchy)
                {
                    cameras.AddRange(go.GetComponents<Camera>());
                }
            }
            foreach (Camera camera in cameras)
            {
                if (camera != null && camera.enabled && camera.gameObject.activeInHierarchy)
                {
                    camera.Render();
                }
            }
        }

        // Unity's order: OnPreCull, the scene is drawn (into the source, sized by the target then),
        // OnPostRender, then the image effects from the source into the target as it is now (null = screen).
        private void Render()
        {
            Component[] components = GetComponents<Component>();
            foreach (Component c in components)
            {
                ModuleFrame.Send(c, "OnPreCull");
            }

            if (_image == null || _image.width != pixelWidth || _image.height != pixelHeight)
            {
                _image = new RenderTexture(pixelWidth, pixelHeight, 24);
                _image.name = name + " image";
            }

            foreach (Component c in components)
            {
                ModuleFrame.Send(c, "OnPostRender");
            }

            RenderTexture destination = targetTexture;
            List<Component> effects = new List<Component>();
            foreach (Component c in components)
            {
                if (c is Behaviour b && b.enabled && ModuleFrame.Has(c, "OnRenderImage", 2))
                {
                    effects.Add(c);
                }
            }
            // Several effects are chained through in-between textures, the last one into the target.
            RenderTexture source = _image;
            for (int i = 0; i < effects.Count; i++)
            {
                RenderTexture dest = i == effects.Count - 1 ? destination : new RenderTexture(source.width, source.height, 0);
                ModuleFrame.Send(effects[i], "OnRenderImage", source, dest);
                source = dest;
            }
        }
    }
}
