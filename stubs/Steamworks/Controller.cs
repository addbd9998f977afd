// Stand-in for Facepunch.Steamworks' Controller struct (Steamworks), written for this project's scripts.
namespace Steamworks
{
    /// <summary>
    /// A controller seen by Steam Input.
    /// </summary>
    public struct Controller
    {
        internal Controller(InputType inputType)
        {
            InputType = inputType;
        }

        public InputType InputType { get; }
    }
}
