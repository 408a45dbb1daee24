/*
 * A tutorial note that goes away the first time the player drops a large resource, and whose text
 * shows the current binding of the drop action. Activate caches the player's
 * LargeResourcePlayerManager and subscribes to its drop event. Deactivate unsubscribes through
 * that cached reference, so it expects Activate to have run first.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Tutorial.Notes.Logic;
using UnityEngine;
using UnityEngine.InputSystem;



namespace ElleLia.VF.LargeResources.Logic
{
    [CreateAssetMenu(menuName = "Configs/Tutorial/Drop Large Resource Tutorial Note", fileName = "Drop_Large_Resource_Tutorial_Note")]
    public class DropLargeResourceTutorialNoteSO : TutorialNoteSO
    {
        private LargeResourcePlayerManager _largeResourcePlayerManager;
        
        
        
        public override void Activate(IObjectContainer p_playerContainer)
        {
            base.Activate(p_playerContainer);
            _largeResourcePlayerManager = p_playerContainer.GetElement<LargeResourcePlayerManager>();
            _largeResourcePlayerManager.OnPlayerDropResource += PlayerDropResourceHandler;
        }

        public override void Deactivate(IObjectContainer p_playerContainer)
        {
            base.Deactivate(p_playerContainer);
            _largeResourcePlayerManager.OnPlayerDropResource -= PlayerDropResourceHandler;
        }

        /// <summary>
        /// Any drop, of any resource, destroys the note through the base class.
        /// </summary>
        private void PlayerDropResourceHandler()
        {
            Destroy();
        }

        public override string GetDisplayText()
        {
            // Format gets one argument: the drop action's binding string, without interaction
            // names.
            return string.Format(Format, _inputSceneManager.GameplayInputLayout.LargeResourceDrop.Action.GetBindingDisplayString(InputBinding.DisplayStringOptions.DontIncludeInteractions));
        }
    }
}
