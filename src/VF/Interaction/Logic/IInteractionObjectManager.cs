using System;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// A character that interacts.
    /// </summary>
    public interface IInteractionObjectManager
    {
        IObjectContainer Container { get; }

        /// <summary>
        /// Raised when one of its interactions finishes.
        /// </summary>
        event Action<IInteractableObjectManager, RaycastHit> OnFinishInteraction;
    }
}
