/*
 * Player-side carrier of large resources. It connects interaction, equipment and input so the
 * player can pick up pieces of one type, throw the most recently filled slot with an impulse, and
 * ask storage for single or full deposits. The OnTakeResource and OnDropResource overrides enter
 * or leave the carry animation set and hide or restore the tools in hand as the occupied slot
 * count changes. _isTaking blocks the drop command while the pick animation plays.
 * InitializeElement subscribes handlers that DisposeElement removes, so the two calls must be
 * paired.
 */
using System;
using ElleLia.Core.Animator.Data;
using ElleLia.Core.Animator.Logic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.Notification.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Tutorial.Notes.Logic;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Logic
{
    public class LargeResourcePlayerManager : LargeResourceObjectManager
    {
        //Properties

        private readonly IInputSceneManager _inputSceneManager = null;
        private readonly INotificationSceneManager _notificationManager = null;
        private readonly TutorialNotesSceneManager _tutorialNotesManager = null;
        private readonly DropLargeResourceTutorialNoteSO _dropLargeResourceTutorialNote = null;

        private IMovementPlayerManager _movementManager = null;
        private IAnimatorObjectManager _animatorManager = null;
        private IInteractionPlayerManager _interactionManager = null;
        private IEquipmentPlayerManager _playerEquipment = null;

        private AnimationDataSO _currentAnimation = null;
        /// <summary>
        /// Set when the pick animation starts and cleared by that animation's Ended callback;
        /// dropping the last piece also clears it. While it is true, DropCommandHandler ignores
        /// input.
        /// </summary>
        private bool _isTaking = false;

        public bool IsTaking => _isTaking;

        /// <summary>
        /// Recomputed on every CanInteract check and returned by WantsToDeposit, so storage sees
        /// the command chosen at the most recent check.
        /// </summary>
        private bool _wantsDeposit = false;

        /// <summary>
        /// Ensures the drop tutorial note is created only on the first pickup for this manager
        /// instance.
        /// </summary>
        private bool _firstTime = true;

        //Events

        public event Action OnTakingAnimationEnd = null;
        public event Action OnPlayerDropResource = null;

        //Constructors

        public LargeResourcePlayerManager(IObjectContainer p_container, LargeResourcesObjectConfigSO p_config, DropLargeResourceTutorialNoteSO p_dropLargeResourceTutorialNote) : base(p_container, p_config)
        {
            _dropLargeResourceTutorialNote = p_dropLargeResourceTutorialNote;
            // Scene-level managers are resolved here, while the player's own sibling managers are
            // resolved later, in InitializeElement.
            _inputSceneManager = Container.Scene.GetElement<IInputSceneManager>(true);
            _notificationManager = Container.Scene.GetElement<INotificationSceneManager>(true);
            _tutorialNotesManager = Container.Scene.GetElement<TutorialNotesSceneManager>(true);
        }

        //Methods

        public override void InitializeElement()
        {
            base.InitializeElement();

            _movementManager = Container.GetElement<IMovementPlayerManager>(true);
            _playerEquipment = Container.GetElement<IEquipmentPlayerManager>(true);
            // The equipment subscription depends on _playerEquipment, so the assignment must stay
            // before it. The same holds for the interaction subscription below.
            _playerEquipment.OnCanShowToolsInHand += CanShowToolsInHandHandler;

            _interactionManager = Container.GetElement<IInteractionPlayerManager>(true);
            _interactionManager.CanInteract += CanInteractHandler;

            _animatorManager = Container.GetElement<IAnimatorObjectManager>(true);

            _inputSceneManager.GameplayInputLayout.LargeResourceDrop.OnPerformed += DropCommandHandler;
        }

        public override void DisposeElement()
        {
            // Removes exactly the three handlers that InitializeElement added. No handlers were
            // attached to the movement or animator managers, so they need no cleanup.
            base.DisposeElement();

            _playerEquipment.OnCanShowToolsInHand -= CanShowToolsInHandHandler;
            _interactionManager.CanInteract -= CanInteractHandler;

            _inputSceneManager.GameplayInputLayout.LargeResourceDrop.OnPerformed -= DropCommandHandler;
        }

        /// <summary>
        /// Called when the player interacts with something within the large resource storage interaction.
        /// </summary>
        protected override void InteractionHandler(IInteractableObjectManager p_interactable, RaycastHit p_hit)
        {
            // A pickup happens only when the interaction definition ID equals _interactionId and
            // the target is a large resource. Every other interaction is ignored here.
            if (p_interactable.InteractionDefinition.ElementID == _interactionId)
            {
                if (p_interactable is ILargeResourceInteractableManager resourceManager)
                {
                    InteractWithLargeResource(resourceManager);
                }
            }
        }

        /// <summary>
        /// Interaction with a large resource.
        /// </summary>
        private void InteractWithLargeResource(ILargeResourceInteractableManager p_resourceManager)
        {
            // Carrying is limited to one type. Taking a different type first drops everything
            // held, so holding two pieces of type A and taking a piece of type B leaves only B.
            if (_currentType != null && _currentType != p_resourceManager.Type)
            {
                DropAllResources();
            }

            TakeResource(p_resourceManager);
        }

        private bool CanShowToolsInHandHandler()
        {
            // Tools may appear in hand only while no slot is occupied.
            return GetOccupiedSlotsLength() <= 0;
        }

        private bool CanInteractHandler()
        {
            // Command indices above 1 count as a deposit. For example, index 2 sets the flag,
            // while index 0 or 1 clears it.
            _wantsDeposit = _interactionManager.CommandIndex > 1;

            if (_interactionManager.SelectedInteractable is ILargeResourceInteractableManager resourceManager)
            {
                return CanInteractWithLargeResource(resourceManager);
            }

            // This handler never blocks targets that are not large resources.
            return true;
        }

        private bool CanInteractWithLargeResource(ILargeResourceInteractableManager p_resourceManager)
        {

            // When IsHolding is true, a resource can be targeted only if the player already
            // carries a different type. Carrying nothing, or carrying the same type, refuses it.
            if (_interactionManager.IsHolding)
            {
                if (_currentType == null)
                {
                    return false;
                }

                return _currentType != p_resourceManager.Type;
            }
            else
            {
                // Without holding, the target must match the carried type, or the player must
                // carry nothing.
                return _currentType == null || _currentType == p_resourceManager.Type;
            }
        }

        //Command

        public override bool WantsToDeposit()
        {
            return _wantsDeposit;
        }

        public override bool WantsToDepositAll()
        {
            // Depositing everything is requested exactly when the interaction manager reports
            // IsHolding.
            return _interactionManager.IsHolding;
        }

        private void DropCommandHandler()
        {
            // No drop is allowed while the pick animation is still running.
            if (_isTaking)
            {
                return;
            }

            // Drops the piece in the last occupied slot. With no occupied slot, the command does
            // nothing.
            Slot lastSlot = GetLastOccupiedSlot();
            if (lastSlot == null)
            {
                return;
            }
            ILargeResourceInteractableManager manager = lastSlot.ResourceManager;
            DropResource(manager);

            Rigidbody rb = manager.Container.GameObject.GetComponent<Rigidbody>();
            // Maps the move input onto the player's right and forward axes. For example,
            // MoveVector (0,1) adds transform.forward, while (0,0) leaves only the camera
            // direction.
            Vector3 moveDir = Container.GameObject.transform.right * _movementManager.MoveVector.x
                            + Container.GameObject.transform.forward * _movementManager.MoveVector.y;
            // Scaling by mass gives a velocity change of 5 times the summed, unnormalized
            // direction, whatever the mass. For example, camera forward aligned with full forward
            // input gives a magnitude of up to 10.
            Vector3 force = 5 * rb.mass * (Camera.main.transform.forward + moveDir);
            rb.AddForce(force, ForceMode.Impulse);
        }

        /// <summary>
        /// Called when the player picks the resource.
        /// </summary>
        protected override void OnTakeResource(ILargeResourceInteractableManager p_resourceManager)
        {
            // The animation and tool hiding run only while at most one slot is reported as
            // occupied. Later pickups, with more slots filled, skip them.
            if (GetOccupiedSlotsLength() <= 1)
            {
                _isTaking = true;

                // The type's own animation set is entered before the shared config action is
                // played.
                _animatorManager.EnterSet(p_resourceManager.Type.AnimationSet);
                _animatorManager.Play(_config.AnimationSetDefinition).Ended(() =>
                {
                    _isTaking = false;
                });
                _playerEquipment.ToggleToolsInHands(false, false);
            }

            // The base handling runs after the animation setup, and the tutorial check follows it.
            base.OnTakeResource(p_resourceManager);

            if (_firstTime)
            {
                _firstTime = false;
                _tutorialNotesManager.CreateNote(_dropLargeResourceTutorialNote);
            }
        }

        /// <summary>
        /// Called when the player drops the resource.
        /// </summary>
        protected override void OnDropResource(ILargeResourceInteractableManager p_resourceManager)
        {
            // Animations and tools are restored only when GetOccupiedSlotsLength reports zero.
            // Otherwise the carry pose stays.
            if (GetOccupiedSlotsLength() <= 0)
            {

                _isTaking = false;

                // Plays the config action in ExitSet mode and raises OnTakingAnimationEnd when
                // that animation ends. ExitSet is then called right after the play starts.
                _animatorManager.Play(_config.AnimationSetDefinition, new AnimationPlayConfiguration
                {
                    PlaySetMode = PlaySetMode.ExitSet
                }).Ended(() =>
                {
                    OnTakingAnimationEnd?.Invoke();
                });
                _animatorManager.ExitSet();
                _playerEquipment.ToggleToolsInHands(true, true);
            }

            base.OnDropResource(p_resourceManager);
            // Raised on every drop, whether or not it emptied the slots.
            OnPlayerDropResource?.Invoke();
        }

        protected override void OnCannotTakeResource(ILargeResourceInteractableManager p_resourceManager)
        {
            // Shows a fixed localized message, looked up by key in the UI table, when a pickup is
            // refused.
            _notificationManager.Print(new LocalizedNotification("notification_max_large_resource", "UI"));
        }
    }
}
