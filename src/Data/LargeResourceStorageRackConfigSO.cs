/*
 * Holds the settings for one storage rack asset: a localized display name, put and take sound
 * events, and a list of entries that pair a resource type with a prefab. The two lookups search
 * that list in order and match on the resource type.
 */
using System;
using AK.Wwise;
using ElleLia.VF.Interaction.Data;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.LargeResources.Data
{
    [CreateAssetMenu(menuName = "Configs/Extraction/Storage Rack Config", fileName = "Storage_Rack_Config")]
    public class LargeResourceStorageRackConfigSO : SerializedScriptableObject
    {
        [SerializeField]
        private LocalizedString _name;
        [SerializeField]
        private LargeResourceStorageRackType[] _types;
        [SerializeField]
        private Event _putSfx;
        [SerializeField]
        private Event _takeSfx;

        public LocalizedString Name => _name;
        public LargeResourceStorageRackType[] Types => _types;
        public Event PutSfx => _putSfx;
        public Event TakeSfx => _takeSfx;

        /// <summary>
        /// Returns the first entry whose type equals the argument under ==, so if two entries share
        /// a type, the later one is never found.
        /// </summary>
        public LargeResourceStorageRackType GetType(LargeResourceTypeSO p_type)
        {
            foreach (LargeResourceStorageRackType type in _types)
            {
                if (type.Type == p_type)
                    return type;
            }

            // No entry matched, so the caller gets null and must check for it.
            return null;
        }

        public int GetTypeIndex(LargeResourceTypeSO p_type)
        {
            for (int i = 0; i < _types.Length; i++)
            {
                LargeResourceStorageRackType type = _types[i];

                if (type.Type == p_type)
                {
                    return i;
                }
            }
            // -1 means no entry has this type, so check for it before indexing Types.
            return -1;
        }
    }
}
