/*
 * Contract for a storage rack that is logic-managed, interactable, detectable, initializable and
 * savable. It reports fill level and current type and exposes its rack config. It counts and
 * changes stock by resource type, and moves resources to and from a carrier through deposit and
 * draw, with events for each deposit and draw.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Detection.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.Save.Logic;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Logic
{
    public interface ILargeResourceStorageObjectManager : ILogicManager<IObjectContainer>, IInteractableObjectManager, 
                                                          IDetectable, IInitializeElement, ISavableObjectManager
    {
        bool IsEmpty { get; }
        int CurrentAmount { get; }
        LargeResourceTypeSO CurrentType { get; }
        LargeResourceStorageRackConfigSO Config { get; }

        event Action<ILargeResourceInteractableManager> OnDeposit;
        event Action<ILargeResourceInteractableManager> OnDraw;
        
        /// <summary>
        /// Checks are per resource type, so the type-based calls below give a finer answer.
        /// </summary>
        bool HasFreeSpace();
        /// <summary>
        /// Add and Remove change stock by type only and report success as a bool, with no carrier
        /// involved.
        /// </summary>
        bool AddResource(LargeResourceTypeSO p_largeResourceType);
        bool RemoveResource(LargeResourceTypeSO p_largeResourceType);
        bool HasResource(LargeResourceTypeSO p_largeResourceType);
        /// <summary>
        /// GetFreeSpace and GetSpace both take a type, so each answer is for one resource type.
        /// </summary>
        int GetFreeSpace(LargeResourceTypeSO p_largeResourceType);
        int GetSpace(LargeResourceTypeSO p_largeResourceType);

        /// <summary>
        /// Puts a large resource in the storage.
        /// </summary> 
        bool DepositResource(ILargeResourceObjectManager p_resourceManager, bool p_depositAll = false);

        /// <summary>
        /// Takes a large resource from the storage.
        /// </summary>
        void DrawResource(ILargeResourceObjectManager p_resourceManager, bool p_drawAll = false);
    }
}
