/*
 * Checks carrying large resources in a loaded example scene. The player picks up by aiming and
 * tapping the interact key, swaps by holding it, and throws with the drop key, while the porter is
 * driven by direct calls on its own interaction manager. Each test reads the outcome from the
 * carried objects' transforms and rigidbodies, the player and equipment managers, events it
 * subscribes to, and the log lines the base class collects. The constructor fetches both player
 * managers from the scene loaded for this test instance.
 */
using ElleLia.Core.Animator.Logic;
using ElleLia.Example;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using ElleLia.VF.LargeResources.Logic;
using ElleLia.VF.Tutorial.Notes.Logic;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace ElleLia.Tests
{
    /// <summary>
    /// Carrying: the player through its input, the porter through its own interaction manager.
    /// </summary>
    public class CarryTests : SceneTest
    {
        /// <summary>
        /// Carry manager on the player; its state, events and resource list are what most tests
        /// inspect.
        /// </summary>
        private readonly LargeResourcePlayerManager _player;
        /// <summary>
        /// Equipment manager on the same player; tests check that the tool in hand is hidden while
        /// carrying and shown after the last drop, and when equipping succeeds.
        /// </summary>
        private readonly EquipmentPlayerManager _equipment;

        public CarryTests()
        {
            _player = ExampleScene.Get<LargeResourcePlayerManager>(_scene.Player);
            _equipment = ExampleScene.Get<EquipmentPlayerManager>(_scene.Player);
        }

        /// <summary>
        /// Aims first because the tap acts on the aimed target; this is a single press, never a
        /// hold.
        /// </summary>
        private void PickUp(GameObject p_resource)
        {
            _scene.Aim(p_resource);
            ExampleScene.Tap(ExampleScene.InteractKey);
        }

        [Fact]
        public void PickUpAttachesTheResourceToItsBoneAndEntersTheCarrySet()
        {
            bool started = false;
            // Subscribed before the pick-up so the start event raised during it is seen.
            _player.OnStartCarrying += () => started = true;

            PickUp(_scene.Logs[0]);

            Transform log = _scene.Logs[0].transform;
            // A carried log sits under a bone named Back, 0.3 above it, with its rigidbody frozen
            // and not colliding, and its shadows off.
            Assert.Equal("Back", log.parent.name);
            Assert.Equal(0.3f, log.localPosition.y);
            Assert.False(log.GetComponent<Rigidbody>().detectCollisions);
            Assert.Equal(RigidbodyConstraints.FreezeAll, log.GetComponent<Rigidbody>().constraints);
            Assert.Equal(UnityEngine.Rendering.ShadowCastingMode.Off, log.GetComponentInChildren<Renderer>().shadowCastingMode);
            // The player's animator switches to the log's carry set.
            Assert.Equal("Animation_Set_Carry_Log", ExampleScene.Get<AnimatorObjectManager>(_scene.Player).CurrentSet.name);
            Assert.True(_player.IsTaking);
            Assert.False(_equipment.IsToolInHandShown);
            // The pick-up sound is checked as a logged line, caught by the base class's log
            // handler.
            Assert.Contains("Wwise: Play_Resource_Pick on Log_1 [Item/Log]", _log);
            Assert.True(started);
        }

        [Fact]
        public void StackFillsTheTypesBonesThenRefusesWithANotification()
        {
            // Three logs are tried in turn, but only two are expected to stack.
            foreach (GameObject log in _scene.Logs)
            {
                PickUp(log);
            }

            // The resource list keeps pick-up order: Log_1, then Log_2.
            Assert.Equal(new[] { "Log_1", "Log_2" }, System.Array.ConvertAll(_player.GetAllResources(), resource => resource.GO.name));
            // The refused third log stays unparented in the world.
            Assert.Null(_scene.Logs[2].transform.parent);
            Assert.Contains("Notification: You cannot carry more of this resource", _log);
        }

        [Fact]
        public void SwapNeedsAHoldAtAnotherType()
        {
            PickUp(_scene.Logs[0]);
            // A press on a stone while carrying a log does not swap; the type stays Log.
            PickUp(_scene.Stones[0]);
            Assert.Same(_scene.LogType, _player.CurrentType);

            // A hold at the other type swaps: the log is dropped, so it is no longer parented, and
            // stones become the current type.
            ExampleScene.Hold(ExampleScene.InteractKey);
            Assert.Same(_scene.StoneType, _player.CurrentType);
            Assert.Null(_scene.Logs[0].transform.parent);

            // The press takes the second stone; the hold that follows at the same type must not take it again.
            _scene.Aim(_scene.Stones[1]);
            // A length of 2 means the second stone was taken once by the press and not again by
            // the hold.
            ExampleScene.Hold(ExampleScene.InteractKey);
            Assert.Equal(2, _player.GetAllResources().Length);
        }

        [Fact]
        public void ThrowImpulseFollowsTheViewAndTheMoveAndTheLastPieceEndsCarrying()
        {
            int drops = 0;
            bool animationEnded = false;
            _player.OnPlayerDropResource += () => drops++;
            _player.OnTakingAnimationEnd += () => animationEnded = true;
            PickUp(_scene.Stones[0]);

            // A drop tapped right after the pick-up leaves the stone carried; after 0.5 s of
            // frames the next tap throws it.
            ExampleScene.Tap(ExampleScene.DropKey);
            Assert.True(_player.IsCarrying);

            ExampleScene.Frames(0.5f);
            // Pushing the move stick forward adds the move direction to the throw.
            InputSystem.SetValue(ExampleScene.MoveStick, new Vector2(0f, 1f));
            ExampleScene.Tap(ExampleScene.DropKey);

            Rigidbody stone = _scene.Stones[0].GetComponent<Rigidbody>();
            // Expected velocity is 5 × (view forward + forward move); for example, looking level
            // along (0,0,1) gives z = 5 × (1 + 1) = 10 and y = 0. Only y and z are compared, to
            // three decimals.
            Vector3 expected = 5f * (Camera.main.transform.forward + Vector3.forward);
            Assert.Equal(expected.y, stone.velocity.y, 3);
            Assert.Equal(expected.z, stone.velocity.z, 3);
            Assert.True(stone.detectCollisions);
            Assert.False(_player.IsCarrying);
            Assert.True(_equipment.IsToolInHandShown);
            // The drop event fires once, for the single stone.
            Assert.Equal(1, drops);
            // The taking-animation end event is expected within 0.3 s of the throw.
            ExampleScene.Frames(0.3f);
            Assert.True(animationEnded);
        }

        [Fact]
        public void DropHintShowsTheDropKeyFromTheFirstPickToTheFirstDrop()
        {
            // The notes manager comes from the scene container, not from the player.
            TutorialNotesSceneManager notes = _scene.Container.GetElement<TutorialNotesSceneManager>();

            PickUp(_scene.Logs[0]);
            // The first pick-up adds exactly one note, naming G as the drop key.
            Assert.Single(notes.Notes);
            Assert.Contains("Tutorial note: Press G to drop what you carry", _log);

            // Waits 0.5 s so that the drop tap is acted on; dropping clears the note.
            ExampleScene.Frames(0.5f);
            ExampleScene.Tap(ExampleScene.DropKey);
            Assert.Empty(notes.Notes);
        }

        [Fact]
        public void EquipWhileCarryingNeedsBothHandsFull()
        {
            PickUp(_scene.Logs[0]);
            // With a log carried, equipping an axe fails.
            Assert.False(_equipment.Equip(new Item("Axe")));

            _player.DropAllResources();
            Assert.True(_equipment.Equip(new Item("Axe")));
            // After the axe, the torch call with true also succeeds, filling the hands.
            Assert.True(_equipment.Equip(new Item("Torch"), true));

            PickUp(_scene.Logs[0]);
            // With the hands already full, picking up a log again still lets the saw be equipped.
            Assert.True(_equipment.Equip(new Item("Saw")));
        }

        [Fact]
        public void OnlyAHardEnoughHitPostsTheHitSound()
        {
            // Collisions are delivered by message with impulses of 0.75 and then 0.5; only the
            // first posts a sound, which puts the threshold above 0.5 and at or below 0.75.
            _scene.Logs[0].SendMessage("OnCollisionEnter", new Collision { impulse = new Vector3(0f, 0.75f, 0f) });
            _scene.Logs[0].SendMessage("OnCollisionEnter", new Collision { impulse = new Vector3(0f, 0.5f, 0f) });

            // Comparing the whole log also shows that the softer hit wrote nothing.
            Assert.Equal(new[] { "Wwise: Play_Resource_Hit on Log_1 [Item/Log]" }, _log.ToArray());
        }

        [Fact]
        public void PorterTakesThroughItsInteractionsAndDrops()
        {
            InteractionObjectManager interactions = ExampleScene.Get<InteractionObjectManager>(_scene.Carrier);
            // The same carrier object exposes both the interaction manager and the carry
            // interface.
            ILargeResourceObjectManager porter = ExampleScene.Get<ILargeResourceObjectManager>(_scene.Carrier);

            // The porter takes by interacting with each log's interactable; the second argument is
            // left at default.
            interactions.Interact(ExampleScene.Get<IInteractableObjectManager>(_scene.Logs[0]), default);
            interactions.Interact(ExampleScene.Get<IInteractableObjectManager>(_scene.Logs[1]), default);
            Assert.Equal(2, porter.GetAllResources().Length);

            porter.DropResource();
            // A single drop removes the last one taken, Logs[1], so Logs[0] becomes the current
            // resource.
            Assert.Same(_scene.Logs[0], porter.GetResource().GO);

            porter.DropAllResources();
            Assert.False(porter.IsCarrying);
            // Dropping all leaves the porter empty and the log unparented.
            Assert.Null(_scene.Logs[0].transform.parent);

            // Another type drops what is carried, and later pieces of that type stack on it.
            interactions.Interact(ExampleScene.Get<IInteractableObjectManager>(_scene.Logs[0]), default);
            interactions.Interact(ExampleScene.Get<IInteractableObjectManager>(_scene.Stones[0]), default);
            interactions.Interact(ExampleScene.Get<IInteractableObjectManager>(_scene.Stones[1]), default);
            Assert.Null(_scene.Logs[0].transform.parent);
            Assert.Same(_scene.StoneType, porter.CurrentType);
            // Stones[1] stacks on Stones[0], so two stones are carried.
            Assert.Equal(2, porter.GetAllResources().Length);
        }
    }
}
