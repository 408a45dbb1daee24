// Stand-in for Unity's Input System package (UnityEngine.InputSystem): actions bound to one control path, with
// an optional "Hold" interaction, and the device's part (Press, Release, SetValue) for the example to call.
// Engine.Step runs Update once a frame, which completes holds and raises onAfterUpdate.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public struct InputBinding
    {
        [Flags]
        public enum DisplayStringOptions
        {
            DontIncludeInteractions = 1,
        }
    }

    public class InputAction
    {
        private readonly string _binding;
        private object _value;
        private bool _pressed;
        private bool _holdPerformed;
        private float _pressTime;

        public string name { get; }
        /// <summary>
        /// "Hold" performs once the control has been held for InputSystem.HoldTime; empty performs on press.
        /// </summary>
        public string interactions { get; }

        public event Action<CallbackContext> performed;

        public InputAction(string p_name, string p_binding, string p_interactions = "")
        {
            name = p_name;
            _binding = p_binding;
            interactions = p_interactions;
            InputSystem.Actions.Add(this);
        }

        public bool IsPressed() => _pressed;

        public TValue ReadValue<TValue>() => _value is TValue value ? value : default;

        public float GetTimeoutCompletionPercentage()
        {
            return _pressed ? Math.Min(1f, (Time.time - _pressTime) / InputSystem.HoldTime) : 0f;
        }

        /// <summary>
        /// The control's name, e.g. "G" for "&lt;Keyboard&gt;/g", behind the interaction unless that is left out.
        /// </summary>
        public string GetBindingDisplayString(InputBinding.DisplayStringOptions p_options = 0)
        {
            string control = _binding.Substring(_binding.LastIndexOf('/') + 1).ToUpperInvariant();
            bool withInteraction = interactions != "" && (p_options & InputBinding.DisplayStringOptions.DontIncludeInteractions) == 0;
            return withInteraction ? $"{interactions} {control}" : control;
        }

        internal bool IsBoundTo(string p_path) => _binding == p_path;

        internal void Press()
        {
            _pressed = true;
            _holdPerformed = false;
            _pressTime = Time.time;
            if (interactions == "")
                performed?.Invoke(new CallbackContext { action = this });
        }

        internal void Release() => _pressed = false;

        internal void SetValue(object p_value)
        {
            _value = p_value;
            performed?.Invoke(new CallbackContext { action = this });
        }

        internal void Update()
        {
            if (interactions == "Hold" && _pressed && !_holdPerformed && GetTimeoutCompletionPercentage() >= 1f)
            {
                _holdPerformed = true;
                performed?.Invoke(new CallbackContext { action = this });
            }
        }

        public struct CallbackContext
        {
            public InputAction action;
        }
    }

    public static class InputSystem
    {
        public const float HoldTime = 0.4f;

        internal static readonly List<InputAction> Actions = new List<InputAction>();

        public static event Action onAfterUpdate;

        /// <summary>
        /// The device: a button at that path goes down or up, or a stick moves to a value.
        /// </summary>
        public static void Press(string p_path) => Bound(p_path).ForEach(action => action.Press());
        public static void Release(string p_path) => Bound(p_path).ForEach(action => action.Release());
        public static void SetValue(string p_path, object p_value) => Bound(p_path).ForEach(action => action.SetValue(p_value));

        private static List<InputAction> Bound(string p_path) => Actions.Where(action => action.IsBoundTo(p_path)).ToList();

        internal static void Update()
        {
            Actions.ToList().ForEach(action => action.Update());
            onAfterUpdate?.Invoke();
        }

        internal static void Reset()
        {
            Actions.Clear();
            onAfterUpdate = null;
        }
    }
}
