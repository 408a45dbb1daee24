using UnityEngine;

namespace ElleLia.Core.Detection.Data
{
    /// <summary>
    /// Something the player's detection can find, at this transform.
    /// </summary>
    public interface IDetectable
    {
        Transform DetectableTransform { get; }
    }
}
