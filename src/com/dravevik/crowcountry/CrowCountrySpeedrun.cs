using UnityEngine;

namespace com.dravevik.crowcountry
{
    /// <summary>
    /// Static speedrun state: the current and loading scene names, plus number-row key chords that
    /// skip a cutscene or cancel a skip.
    /// </summary>
    public class CrowCountrySpeedrun
    {
        // If enabled, make sure to set the appropriate flags when using LoadImmediate or LoadAdditive, setting the loadingSceneName and currentSceneName for Speedrun
        public static bool speedrunEnabled = true;

        // Used to record the current scene the player is in
        public static string currentSceneName = "Logos";

        // Used to record the previous scene that was loaded - use this before calling LoadImmediate or LoadAdditive
        // This doesn't update until a loading operation is complete - usually in combination with level progression
        public static string loadingSceneName = "Logos";

        // Used to allow Skipping Cutscenes with 2 + 4, and Skipping Cancelling with 3 + 5
        private static bool _isSkipButtonDown = false;
        /// <summary>
        /// Each check samples its keys once a frame, by its own last checked frame.
        /// </summary>
        private static bool _isSkipCancelButtonDown = false;
        private static int _lastFrameCheckedSkip = 0;
        private static int _lastFrameCheckedSkipCancel = 0;
        /// <summary>
        /// Flips with frame parity, which lets the fake confirm and cancel presses alternate from
        /// one frame to the next.
        /// </summary>
        private static bool _skipFlop = false;

        // All New Check Functions
        public static bool IsSkipButtonDown()
        {
            int frame = UnityEngine.Time.frameCount;
            if (frame > _lastFrameCheckedSkip)
            {
                _lastFrameCheckedSkip = frame;
                _isSkipButtonDown = Input.GetKey(KeyCode.Alpha2) && Input.GetKey(KeyCode.Alpha4);
                // On even frames, for example frame 10, this makes FakeConfirmButtonDown return
                // true and FakeCancelButtonDown return false. On frame 11 the two swap.
                _skipFlop = (frame % 2) == 0;
            }
            return _isSkipButtonDown;
        }

        public static bool IsSkipCancelButtonDown()
        {
            int frame = UnityEngine.Time.frameCount;
            if (frame > _lastFrameCheckedSkipCancel)
            {
                _lastFrameCheckedSkipCancel = frame;
                _isSkipCancelButtonDown = Input.GetKey(KeyCode.Alpha3) && Input.GetKey(KeyCode.Alpha5);
                // This uses the opposite parity to the skip check, so on a given frame the fake
                // buttons read the reverse of what IsSkipButtonDown would have produced.
                _skipFlop = (frame % 2) != 0;
            }
            return _isSkipCancelButtonDown;
        }

        /// <summary>
        /// Only meaningful after one of the check functions has run in the current frame. Down and
        /// up always read as opposites.
        /// </summary>
        public static bool FakeConfirmButtonDown()
        {
            return _skipFlop;
        }

        public static bool FakeCancelButtonDown()
        {
            return !_skipFlop;
        }

        public static bool FakeConfirmButtonUp()
        {
            return !_skipFlop;
        }

        public static bool FakeCancelButtonUp()
        {
            return _skipFlop;
        }
    }
}
