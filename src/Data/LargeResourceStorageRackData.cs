/*
 * Serialized rack layout that points at a transform holding its resource slots.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace ElleLia.VF.LargeResources.Data
{
    [System.Serializable]
    public class LargeResourceStorageRackData
    {
        [SerializeField]
        private Transform _resourcesContainer;

        public Transform Container => _resourcesContainer;
        /// <summary>
        /// Capacity is the container's child count, so a container with five children gives 5.
        /// </summary>
        public int MaxCapacity => _resourcesContainer.transform.childCount;
    }
}
