using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Interaction.Data;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// An object that can be interacted with.
    /// </summary>
    public interface IInteractableObjectManager : ILogicManager<IObjectContainer>
    {
        InteractionDefinitionSO InteractionDefinition { get; }
        string InteractableName { get; }
        bool CanBeSelected { get; }

        /// <summary>
        /// Raised when what the interactable shows has changed.
        /// </summary>
        event Action OnInteractableUpdate;

        /// <summary>
        /// False refuses the interaction.
        /// </summary>
        bool TryCreateInteraction(IInteractionObjectManager p_instigator, RaycastHit p_hitData, out Interaction p_interaction);

        /// <summary>
        /// Called after TryCreateInteraction, before the interaction starts.
        /// </summary>
        void AssignToInteraction();
    }
}
