using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// A character's interactions: a character's AI, or the player's input, calls Interact.
    /// </summary>
    public class InteractionObjectManager : LogicManager<IObjectContainer>, IInteractionObjectManager
    {
        public event Action<IInteractableObjectManager, RaycastHit> OnFinishInteraction = null;

        public InteractionObjectManager(IObjectContainer p_container) : base(p_container)
        {
        }

        /// <summary>
        /// False when the interactable refuses the interaction.
        /// </summary>
        public bool Interact(IInteractableObjectManager p_interactable, RaycastHit p_hit)
        {
            if (!p_interactable.TryCreateInteraction(this, p_hit, out Interaction interaction))
            {
                return false;
            }

            interaction.OnFinishInteraction += () => OnFinishInteraction?.Invoke(p_interactable, p_hit);
            p_interactable.AssignToInteraction();
            interaction.StartInteraction();
            return true;
        }
    }
}
