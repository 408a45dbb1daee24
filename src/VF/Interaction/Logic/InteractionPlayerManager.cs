/*
 * Selects the interactable under the player's ray and runs the inherited Interact on it when one
 * of that interactable's definition inputs is performed. InitializeElement subscribes InputHandler
 * to the controller of each input of each definition in the interactions database, so every press
 * arrives tagged with its definition and input index. InputHandler drops inputs of other
 * definitions, records CommandIndex and IsHolding, then asks every CanInteract handler before
 * interacting with the hit stored by Select.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Input.Logic;
using ElleLia.VF.Interaction.Data;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// The player interacts with what its ray selects, when an input of the selection's definition is
    /// performed and every CanInteract handler agrees.
    /// </summary>
    public class InteractionPlayerManager : InteractionObjectManager, IInteractionPlayerManager, IInitializeElement
    {
        private IInteractionSceneManager _interactionSceneManager = null;
        private RaycastHit _selectedHit;

        public int CommandIndex { get; private set; } = 0;
        public IInteractableObjectManager SelectedInteractable { get; private set; } = null;
        public bool IsHolding { get; private set; } = false;

        public event Func<bool> CanInteract = null;
        public event Action<IInteractableObjectManager, RaycastHit> OnSelect = null;

        public InteractionPlayerManager(IObjectContainer p_container) : base(p_container)
        {
        }

        public void InitializeElement()
        {
            _interactionSceneManager = Container.Scene.GetElement<IInteractionSceneManager>(true);

            foreach (InteractionDefinitionSO definition in Container.Scene.Project.Databases.GetElement<InteractionsDatabaseSO>(true).Elements)
            {
                for (int i = 0; i < definition.Inputs.Length; i++)
                {
                    // The copy is needed because a lambda captures the variable itself; capturing
                    // i would give every handler its final value, so with two inputs both would
                    // pass 2 and Inputs[2] would throw.
                    int commandIndex = i;
                    _interactionSceneManager.GetInputController(definition.Inputs[i]).OnPerformed += () => InputHandler(definition, commandIndex);
                }
            }
        }

        /// <summary>
        /// What the player's ray hit this frame: the interactable on the hit object, if it can be selected.
        /// A hit without a transform selects nothing.
        /// </summary>
        public void Select(RaycastHit p_hit)
        {
            ObjectInstaller installer = p_hit.transform == null ? null : p_hit.transform.GetComponent<ObjectInstaller>();
            IInteractableObjectManager interactable = installer?.Container?.GetElement<IInteractableObjectManager>();
            if (interactable != null && !interactable.CanBeSelected)
            {
                interactable = null;
            }

            // Returning here also keeps _selectedHit from the first hit on the same interactable,
            // and repeated misses raise OnSelect only once.
            if (interactable == SelectedInteractable)
            {
                return;
            }

            SelectedInteractable = interactable;
            _selectedHit = p_hit;
            OnSelect?.Invoke(interactable, p_hit);
        }

        private void InputHandler(InteractionDefinitionSO p_definition, int p_commandIndex)
        {
            if (SelectedInteractable == null || SelectedInteractable.InteractionDefinition != p_definition)
            {
                return;
            }

            CommandIndex = p_commandIndex;
            // Set before CanInteract runs, so handlers can read which input fired and whether it
            // is a hold; both stay set when the interaction is refused.
            IsHolding = _interactionSceneManager.GetInputController(p_definition.Inputs[p_commandIndex]) is HoldInputController;

            bool canInteract = true;
            // Every handler is called even after one returns false; with no handlers canInteract
            // stays true.
            foreach (Func<bool> handler in CanInteract?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                canInteract &= handler();
            }

            if (!canInteract)
            {
                return;
            }

            Interact(SelectedInteractable, _selectedHit);
        }
    }
}
