/*
 * Serializable pairing of one large resource type with its own list of carry bones.
 */
using System;

namespace ElleLia.VF.LargeResources.Data
{
    [Serializable]
    public class LargeResourceTypeBones
    {
        public LargeResourceTypeSO Type;
        public LargeResourcesBone[] Bones;
    }
}
