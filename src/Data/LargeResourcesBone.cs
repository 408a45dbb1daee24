/*
 * Serializable description of one carry point: an equipment bone, a position offset from it and a
 * rotation vector applied with it.
 */
using System;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using Sirenix.OdinInspector;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Data
{
    [Serializable]
    public class LargeResourcesBone
    {
        public EquipmentBoneDefinitionSO Bone;
        public Vector3 Offset;
        public Vector3 Rotation;
    }
}
