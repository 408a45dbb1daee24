/*
 * Compares database IDs by value, and serializes through both Unity and System.Text.Json by its
 * one private field.
 */
using System;
using System.Text.Json.Serialization;
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Database ID of an element; the default value (0) stands for none.
    /// </summary>
    [Serializable]
    public struct UintID : IEquatable<UintID>
    {
        /// <summary>
        /// SerializeField lets Unity store this private field, and JsonInclude lets
        /// System.Text.Json write it.
        /// </summary>
        [SerializeField, JsonInclude]
        private uint _value;

        /// <summary>
        /// This keeps the public property out of the JSON, so only the field is written.
        /// </summary>
        [JsonIgnore]
        public uint Value => _value;

        public UintID(uint p_value)
        {
            _value = p_value;
        }

        public bool Equals(UintID p_other) => _value == p_other._value;
        public override bool Equals(object p_other) => p_other is UintID other && Equals(other);
        /// <summary>
        /// The cast keeps every bit, so in an unchecked context 4294967295 hashes to -1; equal IDs
        /// still hash equally.
        /// </summary>
        public override int GetHashCode() => (int)_value;
        public override string ToString() => _value.ToString();

        public static bool operator ==(UintID p_a, UintID p_b) => p_a.Equals(p_b);
        public static bool operator !=(UintID p_a, UintID p_b) => !p_a.Equals(p_b);
    }
}
