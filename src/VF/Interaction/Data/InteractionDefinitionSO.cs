using ElleLia.Core.Architecture.Data;
using UnityEngine;
using UnityEngine.InputSystem;

namespace ElleLia.VF.Interaction.Data
{
    /// <summary>
    /// What can be done with an interactable: the inputs that start it and the texts shown for them. The
    /// index of the performed input is the interaction's command index.
    /// </summary>
    [CreateAssetMenu(menuName = "Definitions/Interaction/Interaction Definition", fileName = "Interaction_Definition")]
    public class InteractionDefinitionSO : DatabaseElementSO
    {
        [SerializeField]
        private InputAction[] _inputs = null;
        [SerializeField]
        private string[] _interactionTexts = null;

        /// <summary>
        /// The main input, the first one.
        /// </summary>
        public InputAction Input => _inputs[0];
        public InputAction[] Inputs => _inputs;

        public string GetInteractionText(int p_index)
        {
            return _interactionTexts[p_index];
        }
    }
}
