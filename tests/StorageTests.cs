/*
 * Checks the storage rack: storing and taking through the player's keys, taking through the
 * porter's interaction manager, direct rack calls, and saving and loading its contents. Outcomes
 * are read from the rack's amount and type, its events, which pieces under its containers are
 * shown, the player's carried resources, installers present in the scene, and logged sound lines.
 */
using System.IO;
using System.Linq;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Example;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.LargeResources.Logic;
using ElleLia.VF.Save.Logic;
using UnityEngine;
using Xunit;

namespace ElleLia.Tests
{
    /// <summary>
    /// The storage rack, reached through the player's input, the porter's interactions and its own calls.
    /// </summary>
    public class StorageTests : SceneTest
    {
        private readonly ILargeResourceStorageObjectManager _rack;
        private readonly LargeResourcePlayerManager _player;

        public StorageTests()
        {
            _rack = ExampleScene.Get<ILargeResourceStorageObjectManager>(_scene.Rack);
            _player = ExampleScene.Get<LargeResourcePlayerManager>(_scene.Player);
        }

        /// <summary>
        /// Aims before tapping, because keys act on the aimed target.
        /// </summary>
        private void Press(GameObject p_target, string p_key)
        {
            _scene.Aim(p_target);
            ExampleScene.Tap(p_key);
        }

        /// <summary>
        /// Takes a container index, then a piece index; in these tests container 0 holds logs and
        /// container 1 holds stones.
        /// </summary>
        private bool PieceShown(int p_container, int p_piece)
        {
            return _scene.Rack.transform.GetChild(p_container).GetChild(p_piece).gameObject.activeSelf;
        }

        [Fact]
        public void DepositPutsTheTopPieceInAndHoldingPutsAllIn()
        {
            ILargeResourceInteractableManager deposited = null;
            // Captures which resource went in.
            _rack.OnDeposit += resource => deposited = resource;
            Press(_scene.Logs[0], ExampleScene.InteractKey);
            Press(_scene.Logs[1], ExampleScene.InteractKey);

            // A tap of the store key deposits one piece: the last picked, Log_2, which shows the
            // first piece of container 0.
            Press(_scene.Rack, ExampleScene.StoreKey);
            Assert.Equal(1, _rack.CurrentAmount);
            Assert.True(PieceShown(0, 0));
            Assert.False(PieceShown(0, 1));
            Assert.Same(_scene.LogType, _rack.CurrentType);
            Assert.Equal("Log_2", deposited.GO.name);
            // No installer named Log_2 is left in the scene once it is stored.
            Assert.DoesNotContain(Object.FindObjectsOfType<ObjectInstaller>(), installer => installer.name == "Log_2");
            Assert.Contains("Wwise: Play_Rack_Put on Storage_Rack", _log);

            // Log_1 is still carried; after picking up Logs[2], the hold stores both, for 1 + 2 =
            // 3 in the rack and nothing carried.
            Press(_scene.Logs[2], ExampleScene.InteractKey);
            _scene.Aim(_scene.Rack);
            ExampleScene.Hold(ExampleScene.StoreKey);
            Assert.Equal(3, _rack.CurrentAmount);
            Assert.False(_player.IsCarrying);
        }

        [Fact]
        public void DepositIsRefusedForATypeNotAcceptedOrAFullRack()
        {
            Press(_scene.Crate, ExampleScene.InteractKey);
            // The rack does not accept crates, so it stays empty.
            Press(_scene.Rack, ExampleScene.StoreKey);
            Assert.True(_rack.IsEmpty);
            _player.DropAllResources();

            // Holding the store key with stones at a rack of logs stores none of them.
            _rack.AddResource(_scene.LogType);
            Press(_scene.Stones[0], ExampleScene.InteractKey);
            _scene.Aim(_scene.Rack);
            ExampleScene.Hold(ExampleScene.StoreKey);
            // The rack keeps its single log and its type, and the stones stay carried.
            Assert.Equal(1, _rack.CurrentAmount);
            Assert.Same(_scene.LogType, _rack.CurrentType);
            Assert.True(_player.IsCarrying);
            _player.DropAllResources();

            _rack.AddResource(_scene.LogType);
            _rack.AddResource(_scene.LogType);
            Press(_scene.Logs[0], ExampleScene.InteractKey);
            // Two more logs fill the rack to three, so a tap to store a fourth is refused and the
            // log stays carried.
            Press(_scene.Rack, ExampleScene.StoreKey);
            Assert.Equal(3, _rack.CurrentAmount);
            Assert.True(_player.IsCarrying);
        }

        [Fact]
        public void DrawCarriesANewPieceUntilTheRackIsEmptyOrTheCarrierFull()
        {
            ILargeResourceInteractableManager drawn = null;
            _rack.OnDraw += resource => drawn = resource;
            _rack.AddResource(_scene.LogType);
            _rack.AddResource(_scene.LogType);
            _rack.AddResource(_scene.LogType);

            // A tap takes one: the amount goes from 3 to 2, piece index 2 is hidden, and the drawn
            // resource is a new active prefab instance that the player now carries.
            Press(_scene.Rack, ExampleScene.InteractKey);
            Assert.Equal(2, _rack.CurrentAmount);
            Assert.False(PieceShown(0, 2));
            Assert.Same(drawn, _player.GetResource());
            Assert.Equal("Log_Prefab(Clone)", drawn.GO.name);
            Assert.True(drawn.GO.activeSelf);
            Assert.Contains("Wwise: Play_Rack_Take on Storage_Rack", _log);

            // The player can carry two logs: the third draw is refused and its piece destroyed.
            ExampleScene.Hold(ExampleScene.InteractKey);
            // The hold took just one more piece (2 to 1), leaving the player with two logs.
            Assert.Equal(1, _rack.CurrentAmount);
            Assert.Equal(2, _player.GetAllResources().Length);
            // No clone is left at the scene root afterwards.
            Assert.DoesNotContain(Object.FindObjectsOfType<ObjectInstaller>(), installer => installer.name == "Log_Prefab(Clone)" && installer.transform.parent == null);

            InteractionObjectManager porter = ExampleScene.Get<InteractionObjectManager>(_scene.Carrier);
            // The porter takes the last piece, which empties the rack and clears its type to null.
            Assert.True(porter.Interact(_rack, default));
            Assert.True(ExampleScene.Get<ILargeResourceObjectManager>(_scene.Carrier).IsCarrying);
            Assert.True(_rack.IsEmpty);
            Assert.Null(_rack.CurrentType);

            _player.DropAllResources();
            Press(_scene.Rack, ExampleScene.InteractKey);
            // A tap at the empty rack gives the player nothing.
            Assert.False(_player.IsCarrying);

            // Holding the take key with a stone at a rack of logs swaps the stone for the logs.
            _rack.AddResource(_scene.LogType);
            Press(_scene.Stones[0], ExampleScene.InteractKey);
            _scene.Aim(_scene.Rack);
            ExampleScene.Hold(ExampleScene.InteractKey);
            Assert.Same(_scene.LogType, _player.CurrentType);
            // The stone is dropped, so it is no longer parented.
            Assert.Null(_scene.Stones[0].transform.parent);
        }

        [Fact]
        public void RackCallsKeepOneTypeWithinItsSpace()
        {
            // An empty rack has 3 free for logs and no space at all for crates, which it refuses
            // to add or remove.
            Assert.Equal(3, _rack.GetFreeSpace(_scene.LogType));
            Assert.Equal(0, _rack.GetSpace(_scene.CrateType));
            Assert.False(_rack.AddResource(_scene.CrateType));
            Assert.False(_rack.RemoveResource(_scene.StoneType));

            Assert.True(_rack.AddResource(_scene.StoneType));
            Assert.True(_rack.AddResource(_scene.StoneType));
            // Stones fit only two, so the third add is refused.
            Assert.False(_rack.AddResource(_scene.StoneType));
            Assert.True(_rack.HasResource(_scene.StoneType));
            Assert.False(_rack.HasFreeSpace());
            // While stones are held, logs have no free space, even though the log capacity is 3.
            Assert.Equal(0, _rack.GetFreeSpace(_scene.LogType));
            Assert.Equal(3, _rack.GetSpace(_scene.LogType));

            Assert.True(_rack.RemoveResource(_scene.StoneType));
            // With one stone left, logs can be neither added nor removed, and stone free space is
            // 2 - 1 = 1.
            Assert.False(_rack.AddResource(_scene.LogType));
            Assert.False(_rack.RemoveResource(_scene.LogType));
            Assert.Equal(1, _rack.GetFreeSpace(_scene.StoneType));
            Assert.True(_rack.RemoveResource(_scene.StoneType));
            // Removing the last stone empties the rack and clears its type.
            Assert.True(_rack.IsEmpty);
            Assert.False(_rack.HasResource(_scene.StoneType));
        }

        [Fact]
        public void SavedRackComesBackAndAnEmptyOneLoadsEmpty()
        {
            // The save goes to a temporary file that is deleted at the end.
            string path = Path.GetTempFileName();
            SaveSceneManager saves = _scene.Container.GetElement<SaveSceneManager>();
            _rack.AddResource(_scene.StoneType);
            _rack.AddResource(_scene.StoneType);
            saves.Save(path);
            // Saved with two stones, then one is removed, so the load must restore both.
            _rack.RemoveResource(_scene.StoneType);

            saves.Load(path);
            Assert.Equal(2, _rack.CurrentAmount);
            Assert.Same(_scene.StoneType, _rack.CurrentType);
            // The second stone piece in container 1 is shown again after the load.
            Assert.True(PieceShown(1, 1));

            _rack.RemoveResource(_scene.StoneType);
            _rack.RemoveResource(_scene.StoneType);
            saves.Save(path);
            // A freshly loaded and started scene that loads the saved empty rack stays empty.
            ExampleScene scene = ExampleScene.Load();
            scene.Start();
            scene.Container.GetElement<SaveSceneManager>().Load(path);
            Assert.True(ExampleScene.Get<ILargeResourceStorageObjectManager>(scene.Rack).IsEmpty);
            File.Delete(path);
        }
    }
}
