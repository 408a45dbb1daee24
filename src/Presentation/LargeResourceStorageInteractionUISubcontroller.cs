/*
 * Drives the storage panel of the interaction UI with two hold inputs, a positive and a negative
 * one, each with its own key label, text and fill. Initialize resolves the definition, all UI
 * references and the hold controllers of the definition's inputs 1 and 3 once. Setup then resets
 * visibility and texts for the current target and subscribes to both controllers, and Disable
 * unsubscribes. Setup depends on Initialize having run, since it uses the cached controllers and
 * references.
 */
using TMPro;
using UnityEngine;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Interaction.Presentation;
using UnityEngine.InputSystem;
using UnityEngine.UI;



namespace ElleLia.VF.LargeResources.Presentation
{
    public class LargeResourceStorageInteractionUISubcontroller : IInteractionSubcontroller
    {
        private InteractionDefinitionSO _interactionDefinition;
        private HoldInputController _holdPositiveInputController;
        private HoldInputController _holdNegativeInputController;

        private TextMeshProUGUI _header;
        
        private LayoutGroup _positiveGroup;
        private TextMeshProUGUI _positiveLabel;
        private Image _positiveFill;
        private TextMeshProUGUI _positiveText;
        
        private CanvasGroup _negativeCanvasGroup;
        private LayoutGroup _negativeGroup;
        private TextMeshProUGUI _negativeLabel;
        private TextMeshProUGUI _negativeText;
        private TextMeshProUGUI _negativeDisabledText;
        private Image _negativeFill;
        
        private Image _fillImage;



        /// <summary>
        /// The panel index and definition ID tie this subcontroller to its panel and interaction.
        /// The ID differs from the one used for picking up large resources.
        /// </summary>
        public uint InteractionUIPanelIndex => 5u;
        public uint InteractionDefinitionID => 458766u;
        
        
        
        public void Initialize(UiElement p_uiElement, ISceneContainer p_container)
        {
            InteractionsDatabaseSO interactionsDatabase = p_container.Project.Databases.GetElement<InteractionsDatabaseSO>();
            _interactionDefinition = interactionsDatabase.GetElementByID(InteractionDefinitionID);

            _header = p_uiElement.GetReference<TextMeshProUGUI>("Header");
            
            _positiveGroup = p_uiElement.GetReference<LayoutGroup>("Positive_Input_Group");
            _positiveLabel = p_uiElement.GetReference<TextMeshProUGUI>("Positive_Label");
            _positiveText = p_uiElement.GetReference<TextMeshProUGUI>("Positive_Text");
            _positiveFill = p_uiElement.GetReference<Image>("Positive_Fill");

            _negativeGroup = p_uiElement.GetReference<LayoutGroup>("Negative_Input_Group");
            _negativeLabel = p_uiElement.GetReference<TextMeshProUGUI>("Negative_Label");
            _negativeText = p_uiElement.GetReference<TextMeshProUGUI>("Negative_Text");
            _negativeFill = p_uiElement.GetReference<Image>("Negative_Fill");
            _negativeDisabledText = p_uiElement.GetReference<TextMeshProUGUI>("Negative_Disabled_Text");
            _negativeCanvasGroup = p_uiElement.GetReference<CanvasGroup>("Negative_Canvas_Group");
            // The disabled-state text starts hidden, and Setup hides it again each time.
            p_uiElement.GetReference<TextMeshProUGUI>("Negative_Disabled_Text").gameObject.SetActive(false);
            
            IInteractionSceneManager interactionManager = p_container.GetElement<IInteractionSceneManager>();
            // Both casts throw if the controller for input 1 or 3 is not a HoldInputController.
            _holdPositiveInputController = (HoldInputController) interactionManager.GetInputController(_interactionDefinition.Inputs[1]);
            _holdNegativeInputController = (HoldInputController) interactionManager.GetInputController(_interactionDefinition.Inputs[3]);
        }

        public void Setup(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit)
        {
            // Reads InteractableName directly, so it expects a non-null target.
            _header.text = p_interactable.InteractableName;
            _positiveText.text = _interactionDefinition.GetInteractionText(0);
            _negativeText.text = _interactionDefinition.GetInteractionText(1);

            // Each Setup restores the enabled look of the negative input, whatever a previous
            // target left: text shown, disabled text hidden and full opacity.
            _negativeText.gameObject.SetActive(true);
            _negativeDisabledText.gameObject.SetActive(false);
            _negativeCanvasGroup.alpha = 1;
            
            _positiveGroup.gameObject.SetActive(true);
            _negativeGroup.gameObject.SetActive(true);
            
            // Removing before adding keeps a single subscription per controller when Setup runs
            // several times without Disable.
            _holdPositiveInputController.OnHoldProgress -= UpdatePositiveHoldProgress;
            _holdPositiveInputController.OnHoldProgress += UpdatePositiveHoldProgress;
            _holdNegativeInputController.OnHoldProgress -= UpdateNegativeHoldProgress;
            _holdNegativeInputController.OnHoldProgress += UpdateNegativeHoldProgress;

            // Key labels are read from the bound actions on each Setup, so a rebinding shows up
            // the next time the panel is set up.
            _positiveLabel.text = _holdPositiveInputController.Action.GetBindingDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions);
            _negativeLabel.text = _holdNegativeInputController.Action.GetBindingDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions);

            // The fills start from each controller's current progress, so a hold that is already
            // running when the panel appears shows at its level, for example half filled at 0.5.
            _positiveFill.fillAmount = _holdPositiveInputController.CurrentHoldProgress;
            _negativeFill.fillAmount = _holdNegativeInputController.CurrentHoldProgress;
        }

        /// <summary>
        /// Only unsubscribes; texts and fills keep their last values until the next Setup
        /// overwrites them.
        /// </summary>
        public void Disable()
        {
            _holdPositiveInputController.OnHoldProgress -= UpdatePositiveHoldProgress;
            _holdNegativeInputController.OnHoldProgress -= UpdateNegativeHoldProgress;
        }
        
        /// <summary>
        /// The progress goes straight into fillAmount, which Image clamps to the range 0 to 1.
        /// </summary>
        private void UpdatePositiveHoldProgress(float p_progress)
        {
            _positiveFill.fillAmount = p_progress;
        }
        private void UpdateNegativeHoldProgress(float p_progress)
        {
            _negativeFill.fillAmount = p_progress;
        }
    }
}
