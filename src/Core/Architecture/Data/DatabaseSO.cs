using System;
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Every element of one kind, found by ID.
    /// </summary>
    public abstract class DatabaseSO<T> : ScriptableObject where T : DatabaseElementSO
    {
        public abstract T[] Elements { get; set; }

        /// <summary>
        /// Null when no element has that ID.
        /// </summary>
        public T GetElementByID(uint p_id)
        {
            return Array.Find(Elements, element => element.ElementID.Value == p_id);
        }
    }
}
