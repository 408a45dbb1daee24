/*
 * Contract for a large resource in the world that can be interacted with and detected, and that
 * exposes its type and GameObject.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Detection.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.LargeResources.Data;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Logic
{
    public interface ILargeResourceInteractableManager : IInteractableObjectManager, IDetectable
    {
        LargeResourceTypeSO Type { get; }
        GameObject GO { get; }
    }
}
