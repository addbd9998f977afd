/*
 * Declares a single OnGUI method for state actions that draw their own GUI.
 */
namespace com.dravevik.playmaker
{
    public interface IFsmStateActionGUI
    {
        public void OnGUI();
    }
}
