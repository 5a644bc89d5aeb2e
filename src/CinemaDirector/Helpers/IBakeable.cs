using UnityEngine;

namespace CinemaDirector.Helpers
{
    /// <summary>
    /// Internal Interface for items that are Bakeable. Baking converts the item into a different form.
    /// </summary>
    internal interface IBakeable
    {
        /// <summary>
        /// Bake the physical object, eg., convert to mesh.
        /// </summary>
        void Bake();
    }
}
