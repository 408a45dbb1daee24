using System;
using UnityEngine.InputSystem;

namespace ElleLia.Core.Input.Logic
{
    /// <summary>
    /// One input action, raising OnPerformed each time the action is performed.
    /// </summary>
    public class InputController
    {
        public InputAction Action { get; }

        public event Action OnPerformed = null;

        public InputController(InputAction p_action)
        {
            Action = p_action;
            Action.performed += _ => OnPerformed?.Invoke();
        }
    }
}
