/*
 * Serializable pairing of a large resource type asset with an integer amount. Both can be set in
 * the Unity inspector or through the constructor, and the amount can also be changed later through
 * Amount.
 */
using ElleLia.Core.Architecture.Data;
using System;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Data
{
    /// <summary>
    /// Class for defining own types of resources.
    /// </summary>
    [Serializable]
    public class LargeResourceReference
    {
        [SerializeField]
        private LargeResourceTypeSO _type = null;
        [SerializeField]
        private int _amount;

        /// <summary>
        /// Reads the ElementID of the assigned type asset, so it reflects whichever asset the
        /// inspector or constructor last set.
        /// </summary>
        public UintID ID => _type.ElementID;
        public LargeResourceTypeSO Type => _type;

        public int Amount { get => _amount; set => _amount = value; }

        #region Constructors

        public LargeResourceReference(LargeResourceTypeSO p_type, int p_amount)
        {
            _type = p_type;
            _amount = p_amount;
        }

        #endregion Constructors
    }
}
