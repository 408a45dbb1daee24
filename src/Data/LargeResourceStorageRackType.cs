/*
 * One serializable rack entry, filled in the inspector, that links a resource type asset to the
 * prefab shown for it.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Data
{
    [Serializable]
    public class LargeResourceStorageRackType
    {
        [SerializeField]
        private LargeResourceTypeSO _resourceType;
        [SerializeField]
        private GameObject _resourcePrefab;

        public LargeResourceTypeSO Type => _resourceType;
        public GameObject Prefab => _resourcePrefab;
    }
}
