using System;
using UnityEngine.InputSystem;

namespace ElleLia.Core.Input.Logic
{
    /// <summary>
    /// An input with a hold interaction: reports the hold's progress (0 to 1) every frame while the control
    /// is held, and 0 once when it is released. OnPerformed fires when the hold completes.
    /// </summary>
    public class HoldInputController : InputController
    {
        public float CurrentHoldProgress { get; private set; } = 0f;

        public event Action<float> OnHoldProgress = null;

        public HoldInputController(InputAction p_action) : base(p_action)
        {
            InputSystem.onAfterUpdate += UpdateHoldProgress;
        }

        private void UpdateHoldProgress()
        {
            if (!Action.IsPressed() && CurrentHoldProgress <= 0f)
            {
                return;
            }

            CurrentHoldProgress = Action.GetTimeoutCompletionPercentage();
            OnHoldProgress?.Invoke(CurrentHoldProgress);
        }
    }
}
