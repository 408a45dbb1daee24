using ElleLia.Core.Input.Logic;
using UnityEngine.InputSystem;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// One input controller per interaction input; inputs with a hold interaction get a HoldInputController.
    /// </summary>
    public interface IInteractionSceneManager
    {
        InputController GetInputController(InputAction p_input);
        string GetInputBindingString(InputAction p_input);
    }
}
