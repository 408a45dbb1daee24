using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// An asset that a database finds by its ID.
    /// </summary>
    public class DatabaseElementSO : ScriptableObject
    {
        [SerializeField]
        private UintID _elementID;

        public UintID ElementID => _elementID;
        public virtual string ElementName => name;
    }
}
