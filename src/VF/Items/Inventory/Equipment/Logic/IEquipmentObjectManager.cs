using System;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    /// <summary>
    /// What a character holds, and the bones things attach to.
    /// </summary>
    public interface IEquipmentObjectManager
    {
        /// <summary>
        /// Every handler is asked before an item is equipped; one false refuses it.
        /// </summary>
        event Func<Item, bool> OnCanEquip;

        /// <summary>
        /// Null when the character has no such bone.
        /// </summary>
        EquipmentBone GetBone(EquipmentBoneDefinitionSO p_definition);
        Item GetItemInHand();
        Item GetItemInSecondHand();
    }
}
