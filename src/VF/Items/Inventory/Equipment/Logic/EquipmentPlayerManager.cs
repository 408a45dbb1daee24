/*
 * Holds the items in the player's two hands and whether each hand's tool is shown, with veto
 * events ahead of each change. Equip passes the item to every OnCanEquip handler and stores it in
 * the chosen hand only if none refuses; ToggleToolsInHands combines the requested states with the
 * OnCanShowToolsInHand answer.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;

namespace ElleLia.VF.Items.Inventory.Equipment.Logic
{
    /// <summary>
    /// A character's two hands and bones; the items in hand are the tools shown or hidden.
    /// </summary>
    public class EquipmentPlayerManager : LogicManager<IObjectContainer>, IEquipmentPlayerManager
    {
        private readonly EquipmentBone[] _bones;

        private Item _itemInHand = null;
        private Item _itemInSecondHand = null;

        public bool IsToolInHandShown { get; private set; } = true;
        public bool IsToolInSecondHandShown { get; private set; } = true;

        public event Func<Item, bool> OnCanEquip = null;
        public event Func<bool> OnCanShowToolsInHand = null;

        public EquipmentPlayerManager(IObjectContainer p_container, EquipmentBone[] p_bones) : base(p_container)
        {
            _bones = p_bones;
        }

        public EquipmentBone GetBone(EquipmentBoneDefinitionSO p_definition)
        {
            // The first bone with that definition wins, and null comes back when none has it;
            // _bones must not be null, since Array.Find throws on a null array.
            return Array.Find(_bones, bone => bone.Definition == p_definition);
        }

        public Item GetItemInHand()
        {
            return _itemInHand;
        }

        public Item GetItemInSecondHand()
        {
            return _itemInSecondHand;
        }

        /// <summary>
        /// Puts the item in a hand unless an OnCanEquip handler refuses it.
        /// </summary>
        public bool Equip(Item p_item, bool p_secondHand = false)
        {
            bool canEquip = true;
            // Every handler is called even after one refuses; with none, the item is accepted.
            // Equipping replaces the hand's item without notice, and a null item, which the
            // handlers receive too, empties the hand.
            foreach (Func<Item, bool> handler in OnCanEquip?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                canEquip &= handler(p_item);
            }

            if (!canEquip)
            {
                return false;
            }

            if (p_secondHand)
            {
                _itemInSecondHand = p_item;
            }
            else
            {
                _itemInHand = p_item;
            }

            return true;
        }

        /// <summary>
        /// Hiding always works; showing needs every OnCanShowToolsInHand handler to agree.
        /// </summary>
        public void ToggleToolsInHands(bool p_showInHand, bool p_showInSecondHand)
        {
            bool canShow = true;
            foreach (Func<bool> handler in OnCanShowToolsInHand?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                canShow &= handler();
            }

            // Example: showing the hand and hiding the second hand while one handler returns false
            // gives false for both; hiding ignores the handlers' answer, though they are still
            // asked.
            IsToolInHandShown = p_showInHand && canShow;
            IsToolInSecondHandShown = p_showInSecondHand && canShow;
        }
    }
}
