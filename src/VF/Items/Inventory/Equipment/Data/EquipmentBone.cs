using System;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Equipment.Data
{
    /// <summary>
    /// A character's transform for a bone definition.
    /// </summary>
    [Serializable]
    public class EquipmentBone
    {
        public EquipmentBoneDefinitionSO Definition;
        public Transform BoneTransform;
    }
}
