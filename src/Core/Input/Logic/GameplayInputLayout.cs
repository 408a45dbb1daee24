using UnityEngine.InputSystem;

namespace ElleLia.Core.Input.Logic
{
    /// <summary>
    /// The gameplay inputs that are not interactions.
    /// </summary>
    public class GameplayInputLayout
    {
        public InputController LargeResourceDrop { get; }
        /// <summary>
        /// A Vector2 value: x to the right, y forward.
        /// </summary>
        public InputController Move { get; }

        public GameplayInputLayout(InputAction p_largeResourceDrop, InputAction p_move)
        {
            LargeResourceDrop = new InputController(p_largeResourceDrop);
            Move = new InputController(p_move);
        }
    }
}
