/*
 * Drives the large resource panel of the interaction UI. Setup fills the labels for the targeted
 * resource and listens to the hold progress of the definition's second input, and Disable stops
 * listening. The fill shows progress only while the player already carries a type different from
 * the target's, which is the case where TakeResource drops everything held first.
 */
using TMPro;
using UnityEngine;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Management.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Interaction.Presentation;
using UnityEngine.UI;
using ElleLia.VF.LargeResources.Logic;



namespace ElleLia.VF.LargeResources.Presentation
{
    public class LargeResourceInteractionUISubcontroller : IInteractionSubcontroller
    {
        private IInteractionSceneManager _interactionManager;
        private ICoroutinesProjectManager _coroutinesManager;
        private Coroutine _fillCoroutine;

        private ILargeResourceObjectManager _playerManager;
        private ILargeResourceInteractableManager _currentResourceManager;
        private bool _isSetUp;

        private InteractionDefinitionSO _interactionDefinition;

        private TextMeshProUGUI _labelText;
        private TextMeshProUGUI _keyText;
        private TextMeshProUGUI _actionText;
        private Image _fillImage;

        
        
        /// <summary>
        /// The panel index and definition ID tie this subcontroller to its panel. The ID is the
        /// same numeric value the large resource managers use.
        /// </summary>
        public uint InteractionUIPanelIndex => 4u;
        public uint InteractionDefinitionID => 458762u;

        
        
        public void Initialize(UiElement p_uiElement, ISceneContainer p_container)
        {
            _coroutinesManager = p_container.Project.GetElement<ICoroutinesProjectManager>();
            // The player's large resource manager is read later to compare the carried type with
            // the targeted one.
            _playerManager = p_container.Project.Player.GetElement<ILargeResourceObjectManager>();
            _interactionManager = p_container.GetElement<IInteractionSceneManager>();

            InteractionsDatabaseSO interactionsDatabase = p_container.Project.Databases.GetElement<InteractionsDatabaseSO>();
            _interactionDefinition = interactionsDatabase.GetElementByID(InteractionDefinitionID);

            _labelText = p_uiElement.GetReference<TextMeshProUGUI>("Interaction_Label");
            _keyText = p_uiElement.GetReference<TextMeshProUGUI>("Interaction_Key");
            _actionText = p_uiElement.GetReference<TextMeshProUGUI>("Interaction_Action");
            _fillImage = p_uiElement.GetReference<Image>("Interaction_Fill");
        }

        /// <summary>
        /// A target that is not a large resource leaves the previous labels and _isSetUp untouched.
        /// Otherwise the hold progress of input index 1 is subscribed here, once, until Disable.
        /// </summary>
        public void Setup(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit)
        {
            _currentResourceManager = p_interactable as ILargeResourceInteractableManager;
            if (_currentResourceManager == null)
            {
                return;
            }
            
            _labelText.text = _currentResourceManager.Type.Name;
            _keyText.text = _interactionManager.GetInputBindingString(_interactionDefinition.Input);
            _actionText.text = _interactionDefinition.GetInteractionText(0);
            _fillImage.fillAmount = 0;

            // The explicit cast throws if that input's controller is not a HoldInputController.
            // Removing before adding keeps one subscription when Setup runs again without Disable
            // in between.
            HoldInputController holdController = (HoldInputController)_interactionManager.GetInputController(_interactionDefinition.Inputs[1]);
            holdController.OnHoldProgress -= HoldProgressHandler;
            holdController.OnHoldProgress += HoldProgressHandler;

            _isSetUp = true;
        }

        public void Disable()
        {
            _coroutinesManager.StopCoroutine(_fillCoroutine, this);
            ((HoldInputController)_interactionManager.GetInputController(_interactionDefinition.Inputs[1])).OnHoldProgress -= HoldProgressHandler;
            // Once _isSetUp is cleared, any late progress event only resets the fill.
            _isSetUp = false;
        }

        private void HoldProgressHandler(float p_progress)
        {
            // The fill is reset first, so each early return below leaves it empty instead of at
            // the last progress.
            _fillImage.fillAmount = 0;
            if (!_isSetUp || _playerManager.CurrentType == null)
            {
                return;
            }

            // Example: when carrying type A, another A keeps the fill at 0 while a type B target
            // shows the hold progress; a null target also shows it.
            if (_currentResourceManager != null && _currentResourceManager.Type == _playerManager.CurrentType)
            {
                return;
            }

            _fillImage.fillAmount = p_progress;
        }
    }
}
