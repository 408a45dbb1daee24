using System;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Two 32-bit IDs in one: the high part first, then the low part.
    /// </summary>
    [Serializable]
    public struct UlongID
    {
        public ulong Value { get; }

        public UlongID(uint p_high, uint p_low)
        {
            Value = ((ulong)p_high << 32) | p_low;
        }
    }
}
