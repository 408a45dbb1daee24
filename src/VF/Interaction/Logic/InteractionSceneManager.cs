/*
 * Hands out one InputController per InputAction, created on first request and cached, so every
 * subscriber of an action shares the same controller and its events.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Input.Logic;
using UnityEngine.InputSystem;

namespace ElleLia.VF.Interaction.Logic
{
    public class InteractionSceneManager : LogicManager<ISceneContainer>, IInteractionSceneManager
    {
        private readonly Dictionary<InputAction, InputController> _controllers = new Dictionary<InputAction, InputController>();

        public InteractionSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        /// <summary>
        /// Created on first request, then the same controller for that input.
        /// </summary>
        public InputController GetInputController(InputAction p_input)
        {
            if (!_controllers.TryGetValue(p_input, out InputController controller))
            {
                // Only an interactions string exactly equal to "Hold" gives a HoldInputController,
                // which InteractionPlayerManager reads as a hold; any other string gives a plain
                // controller.
                controller = p_input.interactions == "Hold" ? new HoldInputController(p_input) : new InputController(p_input);
                _controllers[p_input] = controller;
            }

            return controller;
        }

        public string GetInputBindingString(InputAction p_input)
        {
            return p_input.GetBindingDisplayString();
        }
    }
}
