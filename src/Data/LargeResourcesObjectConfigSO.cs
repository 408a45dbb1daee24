/*
 * Config asset for an object that carries large resources. It holds the carry animation action,
 * the pick and throw Wwise events, and the bone layouts that place carried pieces. A type listed
 * in TypesBones uses its own bones, and any other type uses DefaultBones. GetMaxSlots returns the
 * largest bone count across all of these layouts.
 */
using AK.Wwise;
using ElleLia.Core.Animator.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using Sirenix.OdinInspector;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Data
{
    [CreateAssetMenu(menuName = "Configs/Extraction/Large resources object config",
                     fileName = "Large_Resources_Object_Config")]
    public class LargeResourcesObjectConfigSO : SerializedScriptableObject
    {
        [SerializeField]
        private AnimationActionSO _animationSetDefinition = null;

        [SerializeField]
        private AK.Wwise.Event _pickEvent = null;
        [SerializeField]
        private AK.Wwise.Event _throwEvent = null;

        public LargeResourceTypeBones[] TypesBones;
        public LargeResourcesBone[] DefaultBones;

        #region Properties

        public AnimationActionSO AnimationSetDefinition => _animationSetDefinition;

        public AK.Wwise.Event PickEvent => _pickEvent;

        public AK.Wwise.Event ThrowEvent => _throwEvent;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Starts from the default layout length and keeps the largest per-type length. For
        /// example, 2 default bones and type layouts of 3 and 1 bones give 3.
        /// </summary>
        public int GetMaxSlots()
        {
            int max = DefaultBones.Length;

            foreach (LargeResourceTypeBones typeBone in TypesBones)
            {
                if (typeBone.Bones.Length > max)
                {
                    max = typeBone.Bones.Length;
                }
            }

            return max;
        }

        /// <summary>
        /// Returns the bones of the first entry whose Type is the same asset reference. If no entry
        /// matches, it falls through to DefaultBones.
        /// </summary>
        public LargeResourcesBone[] GetTypeBones(LargeResourceTypeSO p_type)
        {
            foreach (LargeResourceTypeBones typeBone in TypesBones)
            {
                if (typeBone.Type == p_type)
                {
                    return typeBone.Bones;
                }
            }

            return DefaultBones;
        }

        #endregion Methods
    }
}
