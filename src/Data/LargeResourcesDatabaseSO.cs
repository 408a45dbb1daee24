/*
 * Database asset listing the large resource types. Its element array is a serialized auto-property
 * backing field, so it is filled in the inspector rather than in code.
 */
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Data
{
    [CreateAssetMenu(menuName = "Databases/Extraction/Large Resources/Large Resources Database",
                     fileName = "Large_Resources_Database")]
    public class LargeResourcesDatabaseSO : DatabaseSO<LargeResourceTypeSO>
    {
        [field: SerializeField]
        public override LargeResourceTypeSO[] Elements { get; set; } = null;
    }
}
