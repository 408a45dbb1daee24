/*
 * Makes a placed large resource interactable by exposing its type, an ID built from the type's
 * element ID, and the interaction definition looked up by the same numeric ID that
 * LargeResourceObjectManager filters on. TryCreateInteraction always succeeds and stores the new
 * interaction. AssignToInteraction hooks that stored interaction, so it must follow
 * TryCreateInteraction. When the interaction starts it is finished at once and forgotten, while
 * the carrier's LargeResourceObjectManager listens for finished interactions on its own
 * interaction manager.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Audio.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.LargeResources.Data;
using UnityEngine;



namespace ElleLia.VF.LargeResources.Logic
{
    public class LargeResourceInteractableManager : LogicManager<IObjectContainer>, ILargeResourceInteractableManager
    {
        private readonly LargeResourceTypeSO _type;

        private readonly ISceneAudioManager _audioManager;
        
        private LargeResourceInteraction _interaction;
        
        
        
        public InteractionDefinitionSO InteractionDefinition { get; }

        public Transform DetectableTransform => Container.GameObject.transform;
        
        public LargeResourceTypeSO Type => _type;
        public string InteractableName => "Large resource";
        public bool CanBeSelected => true;
        /// <summary>
        /// The second part of the ID is fixed at 0, so every resource of one type shares the same
        /// ID.
        /// </summary>
        public UlongID ID => new UlongID(_type.ElementID.Value, 0u);
        public int Amount => 1;
        public GameObject GO => Container.GameObject;
        
        public event Action OnInteractableUpdate;



        public LargeResourceInteractableManager(IObjectContainer p_container, LargeResourceTypeSO p_type) : base(p_container)
        {
            _type = p_type;

            _audioManager = Container.Scene.GetElement<ISceneAudioManager>();
            
            InteractionsDatabaseSO interactionsDatabase = Container.Scene.Project.Databases.GetElement<InteractionsDatabaseSO>();
            InteractionDefinition = interactionsDatabase.GetElementByID(458762u);
        }

        public void AssignToInteraction()
        {
            _interaction.OnStartInteraction += InteractionHandler;
        }

        /// <summary>
        /// The instigator and hit data are not checked, and each call replaces any interaction
        /// still stored.
        /// </summary>
        public bool TryCreateInteraction(IInteractionObjectManager p_instigator, RaycastHit p_hitData, out Interaction.Logic.Interaction p_interaction)
        {
            _interaction = new LargeResourceInteraction(p_instigator, this);
            p_interaction = _interaction;
            return true;
        }

        private void InteractionHandler()
        {
            // Finishing inside the start handler completes the interaction immediately. After the
            // field is cleared, AssignToInteraction needs a new TryCreateInteraction first.
            _interaction.FinishInteraction();
            _interaction = null;
        }

        public void OnCollisionEnter(Collision p_collision)
        {
            _audioManager.PostAndSwitch(_type.ThrowHitEvent, _type.ItemSwitch, Container.GameObject);
        }
    }
}
