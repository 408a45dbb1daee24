/*
 * Contract for whatever carries large resources: whether it is carrying, the current type, events
 * for start and end of carrying, and calls to take, drop, fetch, and ask about depositing one or
 * all carried resources.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.LargeResources.Data;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Logic
{
    public interface ILargeResourceObjectManager : ILogicManager<IObjectContainer>, IInitializeElement, IDisposeElement
    {
        bool IsCarrying { get; }
        LargeResourceTypeSO CurrentType { get; }

        event Action OnStartCarrying;
        event Action OnEndCarrying;

        /// <summary>
        /// The bool reports whether the take happened.
        /// </summary>
        bool TakeResource(ILargeResourceInteractableManager p_resourceManager);
        
        /// <summary>
        /// One overload drops the given resource and the other takes no argument.
        /// </summary>
        void DropResource(ILargeResourceInteractableManager p_resourceManager);
        void DropResource();
        void DropAllResources();
        bool WantsToDeposit();
        bool WantsToDepositAll();
        ILargeResourceInteractableManager GetResource();
        ILargeResourceInteractableManager[] GetAllResources();
    }
}
