using UnityEngine;

namespace ElleLia.VF.Movement.Logic
{
    public interface IMovementPlayerManager
    {
        /// <summary>
        /// The move input: x to the player's right, y forward.
        /// </summary>
        Vector2 MoveVector { get; }
    }
}
