using System;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    public interface IEquipmentPlayerManager : IEquipmentObjectManager
    {
        /// <summary>
        /// Every handler is asked before the tools in hand are shown; one false keeps them hidden.
        /// </summary>
        event Func<bool> OnCanShowToolsInHand;

        void ToggleToolsInHands(bool p_showInHand, bool p_showInSecondHand);
    }
}
