/*
 * Storage rack that holds pieces of one large resource type at a time. Each stored piece is shown
 * by enabling the next child of that type's container. Carriers go through TryCreateInteraction,
 * which checks type and capacity; FinishInteraction, hooked to the interaction's start, then
 * deposits or draws one piece or all of them. Every path shares _currentType, _currentData and
 * _currentCounter: one config index selects both the type and the matching _datas entry, and a
 * count of zero clears both. AddResource and RemoveResource change the count without a carrier,
 * and Save and Load keep the count and type ID.
 */
using System;
using AK.Wwise;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Audio.Logic;
using ElleLia.Core.Detection.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.Save.Logic;
using ModestTree;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Logic
{
    public class LargeResourceStorageObjectManager : LogicManager<IObjectContainer>, ILargeResourceStorageObjectManager
    {
        #region Fields

        private readonly LargeResourceStorageRackConfigSO _config = null;
        private readonly LargeResourceStorageRackData[] _datas = null;

        private readonly ISceneAudioManager _audioManager = null;

        private LargeResourceStorageInteraction _interaction = null;

        /// <summary>
        /// Set together with _currentData from the same config index and cleared together when the
        /// count reaches zero. Null means the rack is empty.
        /// </summary>
        private LargeResourceStorageRackType _currentType = null;
        private LargeResourceStorageRackData _currentData = null;
        /// <summary>
        /// Number of stored pieces, which is also the index of the next child to enable, so
        /// children 0 to count-1 are visible. For example, a count of 3 shows children 0, 1 and 2,
        /// and the next deposit turns on child 3.
        /// </summary>
        private int _currentCounter = 0;

        #endregion Fields
        #region Properties

        public string SaveRegisterID => "30f1bc1f-32f4-4f3c-bee5-715d00cba7c4";
        public bool CanSaveObject => true;
        public InteractionDefinitionSO InteractionDefinition { get; }

        public LargeResourceStorageRackConfigSO Config => _config;

        public Transform DetectableTransform => Container.GameObject.transform;

        public string InteractableName => _config.Name.GetLocalizedString();
        /// <summary>
        /// Only one interaction can run at a time: the rack is not selectable until
        /// FinishInteraction clears _interaction.
        /// </summary>
        public bool CanBeSelected => _interaction == null;
        public int CurrentAmount => _currentCounter;
        public bool IsEmpty => _currentData == null;

        public LargeResourceTypeSO CurrentType => _currentType?.Type;

        #endregion Properties
        #region Events

        public event Action OnInteractableUpdate = null;
        public event Action<ILargeResourceInteractableManager> OnDeposit = null;
        public event Action<ILargeResourceInteractableManager> OnDraw = null;

        #endregion Events
        #region Constructors

        public LargeResourceStorageObjectManager(IObjectContainer p_container, LargeResourceStorageRackConfigSO p_config, LargeResourceStorageRackData[] p_datas) : base(p_container)
        {
            _config = p_config;
            _datas = p_datas;

            _audioManager = Container.Scene.GetElement<ISceneAudioManager>(true);

            InteractionsDatabaseSO interactionsDatabase = Container.Scene.Project.Databases.GetElement<InteractionsDatabaseSO>(true);
            // The definition is fetched by a fixed ID from the project's interactions database.
            InteractionDefinition = interactionsDatabase.GetElementByID(458766u);
        }

        #endregion Constructors
        #region Methods

        #region Initializer

        public void InitializeElement()
        {
            InitializeObjectsContainers();
        }

        private void InitializeObjectsContainers()
        {
            // Each non-null container is activated with all its children hidden, so no piece shows
            // until a deposit or Load enables one. A null container is logged with its index and
            // skipped.
            foreach (LargeResourceStorageRackData data in _datas)
            {
                if (data.Container == null)
                {
                    Debug.LogError($"Found null large resources container: {Container.GameObject.name} / (Index: {_datas.IndexOf(data)})");
                    continue;
                }
                data.Container.gameObject.SetActive(true);

                for (int i = 0; i < data.Container.childCount; i++)
                {
                    data.Container.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        #endregion Initializer

        #region Interaction

        public bool TryCreateInteraction(IInteractionObjectManager p_instigator, RaycastHit p_hitData, out Interaction.Logic.Interaction p_interaction)
        {
            p_interaction = null;

            // An instigator without a large resource carrier is refused.
            ILargeResourceObjectManager resourceManager = p_instigator.Container.GetElement<ILargeResourceObjectManager>(false);
            if (resourceManager == null)
            {
                return false;
            }

            // An empty hand passes; a carried type that the config does not know is refused.
            if (!CheckResourceType(resourceManager.CurrentType))
            {
                return false;
            }

            bool depositFlag = resourceManager.WantsToDeposit();
            bool depositAllFlag = resourceManager.WantsToDepositAll();

            // When the carried type differs from the stored type, the interaction is only allowed
            // to draw all; the rack does not take another kind.
            if (resourceManager.CurrentType != null && _currentType != null && _currentType.Type != resourceManager.CurrentType)
            {
                // For example, the flags (deposit false, all true) pass, while (true, true) and
                // (false, false) are refused.
                if (!depositAllFlag || depositFlag)
                {
                    return false;
                }
            }

            // A deposit into a rack with no current type always passes this check; a draw needs a
            // positive count.
            if (!CheckCapacity(depositFlag))
            {
                return false;
            }

            _interaction = new LargeResourceStorageInteraction(p_instigator, this)
            {
                Deposit = depositFlag,
                DepositAll = depositAllFlag
            };

            p_interaction = _interaction;
            return true;
        }

        public void AssignToInteraction()
        {
            // The transfer waits for the interaction's start event rather than happening when the
            // interaction is created.
            _interaction.OnStartInteraction += FinishInteraction;
        }

        private void FinishInteraction()
        {
            // Passes true because TryCreateInteraction already confirmed this instigator has a
            // carrier.
            ILargeResourceObjectManager resourceManager = _interaction.Instigator.Container.GetElement<ILargeResourceObjectManager>(true);
            // An empty rack adopts the carried type before the transfer. A rack holding pieces
            // keeps its type when the carrier holds a different type or nothing.
            UpdateCurrentType(resourceManager.CurrentType);

            if (_interaction.Deposit)
            {
                DepositResource(resourceManager, _interaction.DepositAll);
            }
            else
            {
                // Without Deposit, the DepositAll flag means draw every piece.
                DrawResource(resourceManager, _interaction.DepositAll);
            }

            _interaction.FinishInteraction();
            // Cleared last so the rack becomes selectable again only after the transfer is
            // finished.
            _interaction = null;
        }

        #endregion Interaction
        #region Resources Management

        private bool CheckCapacity(bool p_wantsDeposit)
        {
            // A deposit fails only when a type is set and the count has reached its MaxCapacity;
            // for example, 4 of 4 fails and 3 of 4 passes. A draw fails at a count of zero or
            // below.
            if (p_wantsDeposit && _currentType != null && _currentCounter >= _currentData.MaxCapacity)
            {
                return false;
            }

            if (!p_wantsDeposit && _currentCounter <= 0)
            {
                return false;
            }

            return true;
        }

        private bool CheckResourceType(LargeResourceTypeSO p_resourceType)
        {
            // Null counts as valid because it stands for an empty hand; any other type must be
            // found by the config's GetType.
            return p_resourceType == null || _config.GetType(p_resourceType) != null;
        }

        /// <summary>
        /// Config type index and data index must match; an unknown type, or another type while the
        /// rack holds pieces, keeps the current type, and an unknown one clears it if the rack is empty.
        /// </summary>
        private void UpdateCurrentType(LargeResourceTypeSO p_resourceType)
        {
            // For example, an empty rack offered the type at config index 2 selects Types[2] and
            // _datas[2]. A rack holding 3 pieces of the index 1 type and offered index 2 keeps
            // index 1.
            int index = _config.GetTypeIndex(p_resourceType);
            if (index < 0 || (_currentCounter > 0 && _config.Types[index] != _currentType))
            {
                if (_currentCounter <= 0)
                {
                    _currentType = null;
                    _currentData = null;
                }

                return;
            }

            _currentType = _config.Types[index];
            _currentData = _datas[index];
        }

        public bool HasFreeSpace()
        {
            // An empty rack always has space; otherwise the count must be below the current data's
            // MaxCapacity.
            return _currentData == null || _currentCounter < _currentData.MaxCapacity;
        }

        /// <summary>
        /// Adds a new large resource object in the storage.
        /// </summary>
        public bool AddResource(LargeResourceTypeSO p_largeResourceType)
        {
            // Accepts only a valid type when the rack is empty or already holds that type, and
            // then requires deposit capacity.
            if (!CheckResourceType(p_largeResourceType) || !(IsEmpty || HasResource(p_largeResourceType)))
            {
                return false;
            }
            else if (!CheckCapacity(true))
            {
                return false;
            }

            UpdateCurrentType(p_largeResourceType);

            // Enables the child at the current count, then raises the count. For example, from a
            // count of 2, child 2 turns on and the count becomes 3.
            PreHandleDepositResource();
            PostHandleDepositResource();

            return true;
        }

        /// <summary>
        /// Removes a large resource object from the storage.
        /// </summary> 
        public bool RemoveResource(LargeResourceTypeSO p_largeResourceType)
        {
            // Uses the same type rule as AddResource, and a draw needs at least one stored piece.
            if (!CheckResourceType(p_largeResourceType) || !(IsEmpty || HasResource(p_largeResourceType)))
            {
                return false;
            }
            else if (!CheckCapacity(false))
            {
                return false;
            }

            UpdateCurrentType(p_largeResourceType);
            // Spawns no object: it only hides the top child, lowers the count and plays the take
            // sound.
            PostDrawResource();

            return true;
        }

        public bool HasResource(LargeResourceTypeSO p_largeResourceType)
        {
            // An empty rack holds no type, so this returns false for any argument, null included.
            if (_currentType == null)
            {
                return false;
            }

            return _currentType.Type == p_largeResourceType;
        }

        public int GetFreeSpace(LargeResourceTypeSO p_largeResourceType)
        {
            // An empty rack reports the full capacity for the requested type, or 0 if the config
            // lacks that type.
            if (IsEmpty)
            {
                int typeIndex = _config.GetTypeIndex(p_largeResourceType);
                if (typeIndex < 0)
                {
                    return 0;
                }
                return _datas[typeIndex].MaxCapacity;
            }

            // A filled rack reports the room left for its own type and 0 for any other. For
            // example, a capacity of 5 with 3 stored gives 2.
            if (_currentType.Type == p_largeResourceType)
            {
                return _currentData.MaxCapacity - _currentCounter;
            }

            return 0;
        }

        public int GetSpace(LargeResourceTypeSO p_largeResourceType)
        {
            // Unlike GetFreeSpace, this ignores the contents and returns the configured capacity
            // for the type, or 0 if the type is unknown.
            int typeIndex = _config.GetTypeIndex(p_largeResourceType);
            if (typeIndex < 0)
            {
                return 0;
            }

            return _datas[typeIndex].MaxCapacity;
        }

        /// <summary>
        /// Puts a large resource in the storage.
        /// </summary>
        public bool DepositResource(ILargeResourceObjectManager p_resourceManager, bool p_depositAll = false)
        {
            if (p_depositAll)
            {
                ILargeResourceInteractableManager[] resources = p_resourceManager.GetAllResources();

                // Walks the carrier's resources from last to first, skipping null entries and
                // stopping once the rack is full. For example, three carried pieces and one free
                // place deposit only the last piece.
                for (int i = resources.Length - 1; i >= 0; i--)
                {
                    if (resources[i] == null)
                    {
                        continue;
                    }

                    if (!CheckCapacity(true))
                    {
                        break;
                    }

                    HandleDepositResource(p_resourceManager, resources[i]);
                }

                // The put sound plays once for the whole batch, even if no piece was deposited.
                _audioManager.Post(_config.PutSfx, Container.GameObject);
            }
            else
            {
                ILargeResourceInteractableManager resource = p_resourceManager.GetResource();

                // A single deposit fails with no sound when the carrier returns no resource.
                if (resource == null)
                {
                    return false;
                }

                HandleDepositResource(p_resourceManager, resource);
                _audioManager.Post(_config.PutSfx, Container.GameObject);
            }

            return true;
        }

        private void HandleDepositResource(ILargeResourceObjectManager p_resourceManager, ILargeResourceInteractableManager p_resource)
        {
            PreHandleDepositResource();

            // The carried object is released from the carrier and destroyed; the rack then
            // represents it with its own child object.
            p_resourceManager.DropResource(p_resource);
            UnityEngine.Object.Destroy(p_resource.Container.GameObject);

            PostHandleDepositResource();
            OnDeposit?.Invoke(p_resource);
        }

        private void PreHandleDepositResource()
        {
            ChangeActivationOfObject(_currentCounter, true);
        }

        private void PostHandleDepositResource()
        {
            // Raising the count after the child is enabled keeps _currentCounter equal to the
            // number of visible children.
            ChangeCounterValue(_currentCounter + 1);

            OnInteractableUpdate?.Invoke();
        }

        /// <summary>
        /// Takes a large resource from the storage.
        /// </summary>
        public void DrawResource(ILargeResourceObjectManager p_resourceManager, bool p_drawAll = false)
        {
            if (p_drawAll)
            {
                // Runs once per piece stored at the start. If the carrier refuses a piece, that
                // piece stays stored and later passes try again; CheckCapacity stops the loop once
                // the count reaches zero.
                for (int i = _currentCounter - 1; i >= 0; i--)
                {
                    if (!CheckCapacity(false))
                    {
                        break;
                    }

                    HandleDrawResource(p_resourceManager);
                }
            }
            else
            {
                HandleDrawResource(p_resourceManager);
            }
        }

        private void HandleDrawResource(ILargeResourceObjectManager p_resourceManager)
        {
            // A new object is spawned from the stored type's prefab and offered to the carrier. If
            // the carrier refuses it, the object is destroyed and the count is left unchanged.
            ILargeResourceInteractableManager draw = InstantiateResourceObject();
            if (!p_resourceManager.TakeResource(draw))
            {
                UnityEngine.Object.Destroy(draw.Container.GameObject);
                return;
            }
            PostDrawResource();
            OnDraw?.Invoke(draw);
        }

        private void PostDrawResource()
        {
            // Hides the top visible child, at index count-1, before lowering the count. For
            // example, a count of 3 hides child 2 and leaves 2.
            ChangeActivationOfObject(_currentCounter - 1, false);
            ChangeCounterValue(_currentCounter - 1);
            _audioManager.Post(_config.TakeSfx, Container.GameObject);
            OnInteractableUpdate?.Invoke();
        }

        private void ChangeActivationOfObject(int p_childIndex, bool p_activationFlag)
        {
            _currentData.Container.GetChild(p_childIndex).gameObject.SetActive(p_activationFlag);
        }

        private void ChangeCounterValue(int p_newValue)
        {
            _currentCounter = p_newValue;

            // Reaching zero or below forgets the type and data, which makes IsEmpty true and lets
            // the rack accept any known type.
            if (_currentCounter <= 0)
            {
                _currentType = null;
                _currentData = null;
            }
        }

        private ILargeResourceInteractableManager InstantiateResourceObject()
        {
            ILargeResourceInteractableManager manager = Container.Scene.InstantiatePrefabForManager<ILargeResourceInteractableManager>(_currentType.Prefab);
            // The spawned object is activated explicitly before it is handed to the carrier.
            manager.Container.GameObject.SetActive(true);

            return manager;
        }

        #endregion Resources Management

        #region Save - Load

        public void Save(ISaveRegisterController p_register)
        {
            // Key 0 holds the count and key 1 the type ID; an empty rack stores the default ID.
            p_register.SetValue(0u, _currentCounter);

            p_register.SetValue(1u, _currentType?.Type.ElementID ?? default);
        }

        public void Load(ILoadRegisterController p_register)
        {
            int counter = p_register.GetValue<int>(0u);
            UintID typeID = p_register.GetValue<UintID>(1u);

            // A default ID means the rack was saved empty, so loading stops here and the rack
            // keeps its current state.
            if (typeID == default)
            {
                return;
            }

            LargeResourceTypeSO type = Container.Scene.Project.Databases.GetDatabaseElement<LargeResourceTypeSO>(typeID);

            // The saved type replaces whatever the rack holds now.
            ChangeCounterValue(0);
            // Zeroing the count first lets UpdateCurrentType accept the saved type regardless of
            // what the rack held before.
            UpdateCurrentType(type);

            // Shows the children below the saved count and hides the rest across the full
            // capacity. For example, a count of 2 with capacity 4 shows children 0 and 1 and hides
            // 2 and 3.
            for (int i = 0; i < _currentData.MaxCapacity; i++)
            {
                ChangeActivationOfObject(i, i < counter);
            }

            // The count is set only after visibility; a saved count of zero clears the type again.
            ChangeCounterValue(counter);
        }

        #endregion Save - Load

        #endregion Methods
    }
}
