using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Equipment.Data
{
    /// <summary>
    /// Names a bone of a character (a hand, the back...) that equipment attaches to.
    /// </summary>
    [CreateAssetMenu(menuName = "Definitions/Equipment/Equipment Bone Definition", fileName = "Equipment_Bone_Definition")]
    public class EquipmentBoneDefinitionSO : ScriptableObject
    {
    }
}
