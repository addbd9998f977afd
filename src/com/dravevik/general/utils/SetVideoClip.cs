/*
 * On every enable, assigns the clip and clears the player's target render texture to transparent,
 * so no old frame shows. It then plays the clip when play is set.
 */
using UnityEngine;
using UnityEngine.Video;

namespace com.dravevik.general.utils {
    public class SetVideoClip : MonoBehaviour {
        public VideoPlayer videoPlayer;
        public VideoClip clip;
        public bool play = true;

        public void OnEnable() {
            videoPlayer.clip = clip;
            if(videoPlayer.targetTexture != null) {
                // The active render texture is saved and restored, so only the target is cleared
                // and later rendering goes where it went before.
                RenderTexture tmp = RenderTexture.active;
                RenderTexture.active = videoPlayer.targetTexture;
                GL.Clear(true, true, Color.clear);
                RenderTexture.active = tmp;
            }
            if(play) videoPlayer.Play();
        }
    }
}
