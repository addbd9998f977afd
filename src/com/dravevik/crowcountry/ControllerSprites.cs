using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.crowcountry
{
    /// <summary>
    /// Sprite order is positional, so every platform or scheme must list its sprites in the same
    /// order.
    /// </summary>
    [System.Serializable]
    public class ControllerSprites
    {
        // Ordered sprite list, should be corresponding number of sprites for each platform / scheme.
        public List<Sprite> sprites;
    }
}
