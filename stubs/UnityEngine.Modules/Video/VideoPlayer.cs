// Stand-in for UnityEngine.Video's VideoPlayer and VideoClip (Unity video), written for this project's scripts: nothing is decoded.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
    }

    public class VideoPlayer : Behaviour
    {
        private bool _playing;

        public VideoClip clip { get; set; }
        public RenderTexture targetTexture { get; set; }

        public bool isPlaying
        {
            get { return _playing && clip != null && enabled && gameObject.activeInHierarchy; }
        }

        public void Play()
        {
            _playing = true;
        }

        private void OnDisable()
        {
            _playing = false;
        }
    }
}
