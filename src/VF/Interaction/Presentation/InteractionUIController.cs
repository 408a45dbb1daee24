/*
 * Builds one instance of each concrete IInteractionSubcontroller class in that interface's
 * assembly, binds it to its panel and hides the panel. It then follows the player's OnSelect: each
 * change disables the previous subcontroller and hides its panel, then shows and sets up the one
 * whose InteractionDefinitionID matches the new interactable's definition. While one is shown, the
 * interactable's OnInteractableUpdate reruns Setup with the stored interactable and hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Interaction.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Presentation
{
    /// <summary>
    /// The HUD's interaction prompts: creates every IInteractionSubcontroller and shows the one whose
    /// definition the player's selection has, on its panel.
    /// </summary>
    public class InteractionUIController : LogicManager<IObjectContainer>, IInitializeElement, IDisposeElement
    {
        private readonly UiElement[] _panels;
        private readonly List<IInteractionSubcontroller> _subcontrollers = new List<IInteractionSubcontroller>();

        private IInteractionPlayerManager _interactionManager = null;
        private IInteractionSubcontroller _currentSubcontroller = null;
        private IInteractableObjectManager _currentInteractable = null;
        private RaycastHit _currentHit;

        public InteractionUIController(IObjectContainer p_container, UiElement[] p_panels) : base(p_container)
        {
            _panels = p_panels;
        }

        public void InitializeElement()
        {
            IEnumerable<Type> types = typeof(IInteractionSubcontroller).Assembly.GetTypes()
                .Where(type => type.IsClass && !type.IsAbstract && typeof(IInteractionSubcontroller).IsAssignableFrom(type));
            foreach (Type type in types)
            {
                // Each class needs a public parameterless constructor, as Activator.CreateInstance
                // builds it without arguments.
                IInteractionSubcontroller subcontroller = (IInteractionSubcontroller)Activator.CreateInstance(type);
                // The index must lie within _panels; two subcontrollers may share a panel.
                UiElement panel = _panels[subcontroller.InteractionUIPanelIndex];
                subcontroller.Initialize(panel, Container.Scene);
                panel.gameObject.SetActive(false);
                _subcontrollers.Add(subcontroller);
            }

            _interactionManager = Container.Scene.Project.Player.GetElement<IInteractionPlayerManager>(true);
            _interactionManager.OnSelect += SelectHandler;
        }

        public void DisposeElement()
        {
            _interactionManager.OnSelect -= SelectHandler;
        }

        private void SelectHandler(IInteractableObjectManager p_interactable, RaycastHit p_hit)
        {
            if (_currentSubcontroller != null)
            {
                // _currentInteractable is non-null whenever _currentSubcontroller is, since a
                // subcontroller is only looked up for a non-null interactable; unsubscribing first
                // stops the old interactable from driving Setup.
                _currentInteractable.OnInteractableUpdate -= UpdateHandler;
                _currentSubcontroller.Disable();
                _panels[_currentSubcontroller.InteractionUIPanelIndex].gameObject.SetActive(false);
            }

            _currentInteractable = p_interactable;
            _currentHit = p_hit;
            // The first matching subcontroller wins; with no match nothing is shown and no update
            // handler is attached, so the next selection skips the cleanup above.
            _currentSubcontroller = p_interactable == null ? null
                : _subcontrollers.Find(subcontroller => subcontroller.InteractionDefinitionID == p_interactable.InteractionDefinition.ElementID.Value);
            if (_currentSubcontroller == null)
            {
                return;
            }

            _panels[_currentSubcontroller.InteractionUIPanelIndex].gameObject.SetActive(true);
            _currentSubcontroller.Setup(p_interactable, p_hit);
            p_interactable.OnInteractableUpdate += UpdateHandler;
        }

        private void UpdateHandler()
        {
            _currentSubcontroller.Setup(_currentInteractable, _currentHit);
        }
    }
}
