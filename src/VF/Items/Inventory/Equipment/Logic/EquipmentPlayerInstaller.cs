/*
 * Install builds the player's EquipmentPlayerManager from its Container and the bones listed in
 * the inspector, keeping no reference to it.
 */
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    public class EquipmentPlayerInstaller : ObjectContainerInstaller
    {
        [SerializeField]
        private EquipmentBone[] _bones = null;

        public override void Install()
        {
            _ = new EquipmentPlayerManager(Container, _bones);
        }
    }
}
