using System;

namespace UnityEngine.Tilemaps
{
    /// <summary>
    /// Serializable lets Unity store and edit these within assets and the Inspector.
    /// </summary>
    [Serializable]
    public struct WeightedSprite
    {
        /// <summary>
        ///   <para>Sprite used as a weighted option.</para>
        /// </summary>
        public Sprite Sprite;
        /// <summary>
        ///   <para>Weight of the Sprite</para>
        /// </summary>
        public int Weight;
    }
}
