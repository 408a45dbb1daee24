using System;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// The player's interactions: what the player's ray selects, and which input of its definition was
    /// performed.
    /// </summary>
    public interface IInteractionPlayerManager : IInteractionObjectManager
    {
        /// <summary>
        /// Every handler is asked before an interaction starts; one false refuses it.
        /// </summary>
        event Func<bool> CanInteract;
        /// <summary>
        /// Raised when the selection changes, with null when nothing is selected.
        /// </summary>
        event Action<IInteractableObjectManager, RaycastHit> OnSelect;

        int CommandIndex { get; }
        IInteractableObjectManager SelectedInteractable { get; }
        bool IsHolding { get; }
    }
}
