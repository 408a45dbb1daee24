/*
 * Lets an object carry several large resources of one type at once, each parented to an equipment
 * bone. A finished interaction that matches _interactionId and targets a large resource goes to
 * TakeResource. TakeResource picks a free active slot and attaches the resource, and the first
 * resource also starts carrying and restricts equipping. Taking a different type drops everything
 * and rebuilds the active slots from that type's bones. A drop detaches the resource and restores
 * its physics, and carrying ends when slot 0 is emptied. InitializeElement must run before any
 * take or drop because it supplies the interaction and equipment managers.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Audio.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using ElleLia.VF.LargeResources.Data;
using UnityEngine;



namespace ElleLia.VF.LargeResources.Logic
{
    public class LargeResourceObjectManager : LogicManager<IObjectContainer>, ILargeResourceObjectManager
    {
        protected readonly LargeResourcesObjectConfigSO _config;
        protected readonly ISceneAudioManager _audioManager;
        /// <summary>
        /// Same numeric ID that the resource side uses to look up its interaction definition; other
        /// interactions are ignored.
        /// </summary>
        protected readonly UintID _interactionId = new UintID(458762u);
        
        
        protected LargeResourceTypeSO _currentType;
        protected bool _isCarrying;
        
        private IInteractionObjectManager _interactionManager;
        private IEquipmentObjectManager _equipmentManager;
        /// <summary>
        /// Bones of the current type, indexed like the slots. It is null until the first resource
        /// is taken, which makes MaxSlots 0.
        /// </summary>
        private LargeResourcesBone[] _currentBones;
        /// <summary>
        /// Sized once from the config's maximum. A type with fewer bones leaves the tail inactive,
        /// and only active slots can hold resources.
        /// </summary>
        private Slot[] _slots;
        

        
        public bool IsCarrying => _isCarrying;
        public int MaxSlots => _currentBones == null ? 0 : _currentBones.Length;
        public LargeResourceTypeSO CurrentType => _currentType;
        
        public event Action OnStartCarrying;
        public event Action OnEndCarrying;
        

        
        public LargeResourceObjectManager(IObjectContainer p_container, LargeResourcesObjectConfigSO p_config) : base(p_container)
        {
            _config = p_config;
            CreateSlots();
            _audioManager = Container.Scene.GetElement<ISceneAudioManager>();
        }

        
        
        public virtual void InitializeElement()
        {
            _interactionManager = Container.GetElement<IInteractionObjectManager>();
            // The equipment manager is fetched as the player variant; it supplies the bones and
            // the held items checked in CanEquip.
            _equipmentManager = Container.GetElement<IEquipmentPlayerManager>();
            _interactionManager.OnFinishInteraction += InteractionHandler;
        }

        public virtual void DisposeElement()
        {
            _interactionManager.OnFinishInteraction -= InteractionHandler;
        }

        private void CreateSlots()
        {
            _slots = new Slot[_config.GetMaxSlots()];
            for (int i = 0; i < _slots.Length; i++)
            {
                _slots[i] = new Slot(i)
                {
                    IsFree = true,
                    IsActive = false
                };
            }
        }

        /// <summary>
        /// The ID filter skips unrelated interactions, and the type check guards the cast for any
        /// interactable that shares the ID.
        /// </summary>
        protected virtual void InteractionHandler(IInteractableObjectManager p_interactable, RaycastHit p_hit)
        {
            if (p_interactable.InteractionDefinition.ElementID != _interactionId)
            {
                return;
            }
            
            if (!(p_interactable is ILargeResourceInteractableManager resource))
            {
                return;
            }
            
            TakeResource(resource);
        }

        /// <summary>
        /// Returns false when no active slot is free. Example: with three bones, a third resource
        /// of the same type fills slot 2. A fourth finds no free active slot, gets the occupied
        /// slot 0 back and fails.
        /// </summary>
        public bool TakeResource(ILargeResourceInteractableManager p_resourceManager)
        {
            // A different type drops the resources already held, which ends carrying, and then
            // rebuilds the slots for the new type's bones.
            if (p_resourceManager.Type != _currentType)
            {
                DropAllResources();
                ReloadSlots(_config.GetTypeBones(p_resourceManager.Type));
            }
            
            Slot freeSlot = GetNextFreeSlot();
            // GetNextFreeSlot falls back to slot 0 when nothing is free, so IsFree has to be
            // checked here rather than trusting the returned slot.
            if (!freeSlot.IsFree)
            {
                OnCannotTakeResource(p_resourceManager);
                return false;
            }

            freeSlot.IsFree = false;
            freeSlot.ResourceManager = p_resourceManager;
            
            Transform resourceTransform = p_resourceManager.Container.GameObject.transform;
            AttachResourceTransform(_currentBones[freeSlot.Index], resourceTransform);
            
            if (!_isCarrying)
            {
                _currentType = p_resourceManager.Type;
                _isCarrying = true;
                // While carrying, CanEquip takes part in the equipment manager's equip checks; it
                // is removed again when carrying ends.
                _equipmentManager.OnCanEquip += CanEquip;
                _currentType.ItemSwitch.SetValue(Container.GameObject);
                OnStartCarrying?.Invoke();
            }
            
            OnTakeResource(p_resourceManager);

            return true;
        }

        public void DropResource(ILargeResourceInteractableManager p_resourceManager)
        {
            Slot slot = GetOccupiedSlot(p_resourceManager);
            if (slot == null)
            {
                return;
            }

            slot.IsFree = true;
            slot.ResourceManager = null;

            Transform resourceTransform = p_resourceManager.Container.GameObject.transform;
            DetachResourceTransform(resourceTransform);
            
            OnDropResource(p_resourceManager);
            
            // Carrying ends only when slot 0 is emptied. Dropping from a higher slot keeps the
            // type and the equip restriction.
            if (slot.Index <= 0)
            {
                _currentType = null;
                _isCarrying = false;
                _equipmentManager.OnCanEquip -= CanEquip;
                OnEndCarrying?.Invoke();
            }
        }

        /// <summary>
        /// Drops the resource in the highest occupied active slot, so resources leave in reverse
        /// order of taking.
        /// </summary>
        public void DropResource()
        {
            Slot slot = GetLastOccupiedSlot();
            if (slot == null)
            {
                return;
            }
            
            DropResource(slot.ResourceManager);
        }

        /// <summary>
        /// Walks forward from slot 0, so the first drop already ends carrying and the remaining
        /// resources are then dropped one by one.
        /// </summary>
        public void DropAllResources()
        {
            foreach (Slot slot in _slots)
            {
                if (slot.IsFree)
                {
                    continue;
                }
                
                DropResource(slot.ResourceManager);
            }
        }

        public virtual bool WantsToDeposit()
        {
            return _isCarrying;
        }

        public virtual bool WantsToDepositAll()
        {
            return false;
        }

        public ILargeResourceInteractableManager GetResource()
        {
            return GetLastOccupiedSlot()?.ResourceManager;
        }

        /// <summary>
        /// Copies slots 0 to N-1, where N is the number of occupied active slots. It relies on
        /// TakeResource filling slots from the lowest free index.
        /// </summary>
        public ILargeResourceInteractableManager[] GetAllResources()
        {
            int length = GetOccupiedSlotsLength();
            ILargeResourceInteractableManager[] result = new ILargeResourceInteractableManager[length];
            
            for (int i = 0; i < length; i++)
            {
                result[i] = _slots[i].ResourceManager;
            }
            
            return result;
        }
        
        /// <summary>
        /// Parents the resource to the bone with the configured offset and Euler rotation. It then
        /// turns off collisions and freezes the rigidbody so the resource follows the bone instead
        /// of being moved by physics.
        /// </summary>
        private void AttachResourceTransform(LargeResourcesBone p_boneData, Transform p_transform)
        {
            EquipmentBoneDefinitionSO boneDefinition = p_boneData.Bone;
            Transform boneTransform = _equipmentManager.GetBone(boneDefinition).BoneTransform;
            
            p_transform.parent = boneTransform;
            p_transform.localPosition = p_boneData.Offset;
            p_transform.localRotation = Quaternion.Euler(p_boneData.Rotation);
            
            Rigidbody rigidbody = p_transform.GetComponent<Rigidbody>();
            rigidbody.detectCollisions = false;
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            
            Renderer renderer = p_transform.GetComponentInChildren<Renderer>();
            renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        /// <summary>
        /// Undoes AttachResourceTransform: the resource is unparented at its current world pose and
        /// gets full physics and shadows back.
        /// </summary>
        private void DetachResourceTransform(Transform p_transform)
        {
            p_transform.parent = null;
            
            Rigidbody rigidbody = p_transform.GetComponent<Rigidbody>();
            rigidbody.detectCollisions = true;
            rigidbody.constraints = RigidbodyConstraints.None;
            
            Renderer renderer = p_transform.GetComponentInChildren<Renderer>();
            renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        /// <summary>
        /// Returns the first slot that is both free and active. If none is, slot 0 is returned
        /// whatever its state, and callers must check IsFree.
        /// </summary>
        protected Slot GetNextFreeSlot()
        {
            foreach (Slot slot in _slots)
            {
                if (slot.IsFree && slot.IsActive)
                {
                    return slot;
                }
            }

            return _slots[0];
        }

        protected Slot GetOccupiedSlot(ILargeResourceInteractableManager p_resourceManager)
        {
            foreach (Slot slot in _slots)
            {
                if (slot.ResourceManager == p_resourceManager)
                {
                    return slot;
                }
            }

            return null;
        }

        protected Slot GetLastOccupiedSlot()
        {
            for (int i = _slots.Length - 1; i >= 0; i--)
            {
                if (_slots[i].IsFree || !_slots[i].IsActive)
                {
                    continue;
                }
                
                return _slots[i];
            }

            return null;
        }

        protected int GetOccupiedSlotsLength()
        {
            int count = 0;
            for (int i = 0; i < _slots.Length; i++)
            {
                if (_slots[i].IsFree || !_slots[i].IsActive)
                {
                    continue;
                }
                
                count++;
            }

            return count;
        }

        /// <summary>
        /// Frees every slot and marks only the first p_bones.Length as active; eight slots and
        /// three bones leave slots 0 to 2 active. ResourceManager is left as is, because
        /// TakeResource has already emptied every slot with DropAllResources before calling this.
        /// </summary>
        private void ReloadSlots(LargeResourcesBone[] p_bones)
        {
            for (int i = _slots.Length - 1; i >= 0; i--)
            {
                _slots[i].IsFree = true;
                _slots[i].IsActive = i < p_bones.Length;
            }

            _currentBones = p_bones;
        }

        /// <summary>
        /// While carrying, equipping is allowed only when both hands already hold an item;
        /// otherwise it is refused.
        /// </summary>
        private bool CanEquip(Item p_item)
        {
            if (!_isCarrying)
            {
                return true;
            }

            return _equipmentManager.GetItemInHand() != null && _equipmentManager.GetItemInSecondHand() != null;
        }
        
        protected virtual void OnTakeResource(ILargeResourceInteractableManager p_resourceManager)
        {
            _audioManager.PostAndSwitch(_config.PickEvent, p_resourceManager.Type.ItemSwitch, p_resourceManager.GO);
        }

        protected virtual void OnDropResource(ILargeResourceInteractableManager p_resourceManager)
        {
            _audioManager.PostAndSwitch(_config.ThrowEvent, p_resourceManager.Type.ItemSwitch, p_resourceManager.GO);
        }

        protected virtual void OnCannotTakeResource(ILargeResourceInteractableManager p_resourceManager)
        { 
            
        }
        
        /// <summary>
        /// One carry position. Index matches the bone index in _currentBones, and IsActive tells
        /// whether the current type has a bone for it.
        /// </summary>
        protected class Slot
        {
            public int Index { get; }
            public ILargeResourceInteractableManager ResourceManager;
            public bool IsFree = true;
            public bool IsActive;

            public Slot(int p_index)
            {
                Index = p_index;
            }
        }
    }
}
