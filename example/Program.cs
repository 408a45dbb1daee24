using System;
using System.IO;
using System.Linq;
using ElleLia.Core.Animator.Logic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Equipment.Logic;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.LargeResources.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Tutorial.Notes.Logic;
using UnityEngine;
using TMPro;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace ElleLia.Example
{
    /// <summary>
    /// The start: loads the example scene, starts it, and runs each job of the module in it, printing what
    /// happened. Lines from the program itself (sounds, notifications, notes, animations) come in between.
    /// </summary>
    public static class Program
    {
        private static ExampleScene _scene;
        private static LargeResourcePlayerManager _player;

        public static void Main()
        {
            _scene = ExampleScene.Load();
            _scene.Start();
            PrintInstalledScene();

            _player = ExampleScene.Get<LargeResourcePlayerManager>(_scene.Player);
            _player.OnStartCarrying += () => Console.WriteLine("Player: OnStartCarrying");
            _player.OnEndCarrying += () => Console.WriteLine("Player: OnEndCarrying");
            _player.OnTakingAnimationEnd += () => Console.WriteLine("Player: OnTakingAnimationEnd");
            _player.OnPlayerDropResource += () => Console.WriteLine("Player: OnPlayerDropResource");
            CarryJobs();
            StorageJobs();
            PromptJobs();
        }

        private static void PromptJobs()
        {
            _player = ExampleScene.Get<LargeResourcePlayerManager>(_scene.Player);
            Title("Pick-up prompt");
            _scene.Aim(_scene.Stones[0]);
            ExampleScene.Tap(ExampleScene.InteractKey);
            foreach (GameObject target in new[] { _scene.Logs[0], _scene.Stones[1] })
            {
                _scene.Aim(target);
                Console.WriteLine($"Aimed at {target.name}, carrying {_player.CurrentType.Name}:");
                PrintPanels();
                InputSystem.Press(ExampleScene.InteractKey);
                ExampleScene.Frames(0.2f);
                Console.Write("Interact key held for 0.2 s: ");
                PrintPanels();
                ExampleScene.Frames(0.3f);
                InputSystem.Release(ExampleScene.InteractKey);
                ExampleScene.Frames(0.1f);
            }
            _scene.Aim(_scene.Stones[0]);
            InputSystem.Press(ExampleScene.InteractKey);
            ExampleScene.Frames(0.2f);
            Console.Write($"Aimed at {_scene.Stones[0].name} of the carried type, interact key held for 0.2 s: ");
            PrintPanels();
            InputSystem.Release(ExampleScene.InteractKey);
            ExampleScene.Frames(0.1f);

            Title("Storage prompt");
            _scene.Aim(_scene.Rack);
            PrintPanels();
            InputSystem.Press(ExampleScene.StoreKey);
            ExampleScene.Frames(0.2f);
            Console.Write("Store key held for 0.2 s: ");
            PrintPanels();
            InputSystem.Release(ExampleScene.StoreKey);
            ExampleScene.Frames(0.1f);
            _scene.Aim(null);
            InputSystem.Press(ExampleScene.InteractKey);
            ExampleScene.Frames(0.1f);
            Console.Write("Aimed away, interact key held for 0.1 s: ");
            PrintPanels();
            _scene.Aim(_scene.Rack);
            Console.Write("Aimed at the rack again, mid-hold: ");
            PrintPanels();
            ExampleScene.Frames(0.1f);
            Console.Write("0.1 s later: ");
            PrintPanels();
            InputSystem.Release(ExampleScene.InteractKey);
        }

        private static void PrintPanels()
        {
            string Text(UiElement p_panel, string p_name) => p_panel.GetReference<TextMeshProUGUI>(p_name).text;
            string Fill(UiElement p_panel, string p_name) => p_panel.GetReference<Image>(p_name).fillAmount.ToString("F2");

            UiElement pickUp = _scene.PickUpPanel;
            UiElement storage = _scene.StoragePanel;
            if (pickUp.gameObject.activeSelf)
            {
                Console.WriteLine($"Pick-up panel: '{Text(pickUp, "Interaction_Label")}' [{Text(pickUp, "Interaction_Key")}] {Text(pickUp, "Interaction_Action")}, fill {Fill(pickUp, "Interaction_Fill")}");
            }
            if (Text(storage, "Header") == "")
            {
                return;
            }
            Console.Write(storage.gameObject.activeSelf ? $"Storage panel: '{Text(storage, "Header")}'" : "Storage panel hidden, kept");
            Console.WriteLine($" [{Text(storage, "Positive_Label")}] {Text(storage, "Positive_Text")} fill {Fill(storage, "Positive_Fill")}, "
                + $"[{Text(storage, "Negative_Label")}] {Text(storage, "Negative_Text")} fill {Fill(storage, "Negative_Fill")}");
        }

        private static void StorageJobs()
        {
            ILargeResourceStorageObjectManager rack = ExampleScene.Get<ILargeResourceStorageObjectManager>(_scene.Rack);
            rack.OnDeposit += resource => Console.WriteLine($"Rack: OnDeposit {resource.GO.name}");
            rack.OnDraw += resource => Console.WriteLine($"Rack: OnDraw {resource.GO.name}");

            Title("Deposit");
            _scene.Aim(_scene.Logs[1]);
            ExampleScene.Tap(ExampleScene.InteractKey);
            PrintCarrier(_scene.Player);
            _scene.Aim(_scene.Rack);
            Console.WriteLine("Store key at the rack:");
            ExampleScene.Tap(ExampleScene.StoreKey);
            PrintRack();
            _scene.Aim(_scene.Logs[2]);
            ExampleScene.Tap(ExampleScene.InteractKey);
            _scene.Aim(_scene.Rack);
            Console.WriteLine("Store key held at the rack:");
            ExampleScene.Hold(ExampleScene.StoreKey);
            PrintRack();
            PrintCarrier(_scene.Player);
            Console.WriteLine($"Log_2 and Log_3 left the world: {!UnityEngine.Object.FindObjectsOfType<ObjectInstaller>().Any(installer => installer.name == "Log_2" || installer.name == "Log_3")}");
            _scene.Aim(_scene.Crate);
            ExampleScene.Tap(ExampleScene.InteractKey);
            _scene.Aim(_scene.Rack);
            Console.WriteLine("Store key with a crate, which the rack does not accept:");
            ExampleScene.Tap(ExampleScene.StoreKey);
            PrintRack();
            _player.DropAllResources();

            Title("Draw");
            Console.WriteLine("Interact key at the rack:");
            ExampleScene.Tap(ExampleScene.InteractKey);
            PrintRack();
            PrintCarrier(_scene.Player);
            rack.AddResource(_scene.LogType);
            Console.WriteLine("Store key at the full rack:");
            ExampleScene.Tap(ExampleScene.StoreKey);
            PrintRack();
            Console.WriteLine("Interact key at the rack:");
            ExampleScene.Tap(ExampleScene.InteractKey);
            Console.WriteLine("Interact key at the rack, carrying all the player can:");
            ExampleScene.Tap(ExampleScene.InteractKey);
            PrintRack();
            PrintCarrier(_scene.Player);
            _player.DropAllResources();
            Console.WriteLine("Interact key held at the rack:");
            ExampleScene.Hold(ExampleScene.InteractKey);
            PrintRack();
            PrintCarrier(_scene.Player);
            _player.DropAllResources();
            Console.WriteLine("Interact key at the empty rack:");
            ExampleScene.Tap(ExampleScene.InteractKey);
            PrintCarrier(_scene.Player);

            Title("The porter at the rack");
            rack.AddResource(_scene.LogType);
            InteractionObjectManager porter = ExampleScene.Get<InteractionObjectManager>(_scene.Carrier);
            Console.WriteLine($"Porter, empty-handed, interacts: {porter.Interact(rack, default)}");
            PrintRack();
            PrintCarrier(_scene.Carrier);
            Console.WriteLine($"Porter, carrying, interacts: {porter.Interact(rack, default)}");
            PrintRack();
            PrintCarrier(_scene.Carrier);

            Title("The rack's calls");
            Console.WriteLine($"HasResource(Log) {rack.HasResource(_scene.LogType)}, HasFreeSpace() {rack.HasFreeSpace()}, GetFreeSpace(Log) {rack.GetFreeSpace(_scene.LogType)}, "
                + $"GetFreeSpace(Stone) {rack.GetFreeSpace(_scene.StoneType)}, GetSpace(Stone) {rack.GetSpace(_scene.StoneType)}, GetSpace(Crate) {rack.GetSpace(_scene.CrateType)}");
            Console.WriteLine($"RemoveResource(Log) {rack.RemoveResource(_scene.LogType)}, then RemoveResource(Log) {rack.RemoveResource(_scene.LogType)}");
            PrintRack();
            Console.WriteLine($"AddResource(Crate) {rack.AddResource(_scene.CrateType)}, AddResource(Stone) {rack.AddResource(_scene.StoneType)} twice {rack.AddResource(_scene.StoneType)}, "
                + $"then again {rack.AddResource(_scene.StoneType)}");
            PrintRack();
            Console.WriteLine($"HasResource(Stone) {rack.HasResource(_scene.StoneType)}, HasFreeSpace() {rack.HasFreeSpace()}, GetFreeSpace(Stone) {rack.GetFreeSpace(_scene.StoneType)}, GetFreeSpace(Log) {rack.GetFreeSpace(_scene.LogType)}");

            Title("Save and load");
            string path = Path.Combine(Path.GetTempPath(), "large_resources_example.save");
            SaveSceneManager saves = _scene.Container.GetElement<SaveSceneManager>();
            saves.Save(path);
            Console.WriteLine($"Saved: {File.ReadAllText(path)}");
            rack.RemoveResource(_scene.StoneType);
            PrintRack();
            saves.Load(path);
            Console.WriteLine("Loaded:");
            PrintRack();
            rack.RemoveResource(_scene.StoneType);
            rack.RemoveResource(_scene.StoneType);
            saves.Save(path);
            Console.WriteLine($"Saved the empty rack: {File.ReadAllText(path)}");
            _scene = ExampleScene.Load();
            _scene.Start();
            _scene.Container.GetElement<SaveSceneManager>().Load(path);
            Console.WriteLine("Loaded into the scene loaded anew:");
            PrintRack();
        }

        private static void CarryJobs()
        {
            Title("Pick up");
            _scene.Aim(_scene.Logs[0]);
            ExampleScene.Tap(ExampleScene.InteractKey);
            PrintResource(_scene.Logs[0]);
            PrintCarrier(_scene.Player);
            Console.WriteLine($"Drop key while the pick animation plays (IsTaking {_player.IsTaking}):");
            ExampleScene.Tap(ExampleScene.DropKey);
            PrintCarrier(_scene.Player);

            Title("Stack and full");
            _scene.Aim(_scene.Logs[1]);
            ExampleScene.Tap(ExampleScene.InteractKey);
            _scene.Aim(_scene.Logs[2]);
            ExampleScene.Tap(ExampleScene.InteractKey);
            PrintCarrier(_scene.Player);

            Title("Swap");
            _scene.Aim(_scene.Stones[0]);
            Console.WriteLine("Press at a stone:");
            ExampleScene.Tap(ExampleScene.InteractKey);
            PrintCarrier(_scene.Player);
            Console.WriteLine("Hold at the stone:");
            ExampleScene.Hold(ExampleScene.InteractKey);
            PrintCarrier(_scene.Player);
            PrintResource(_scene.Logs[0]);
            _scene.Aim(_scene.Stones[1]);
            Console.WriteLine("Hold at another stone (the press takes it, the hold is refused):");
            ExampleScene.Hold(ExampleScene.InteractKey);
            PrintCarrier(_scene.Player);

            Title("Throw");
            InputSystem.SetValue(ExampleScene.MoveStick, new Vector2(0f, 1f));
            Console.WriteLine($"Drop key while moving forward, camera forward {Camera.main.transform.forward}:");
            ExampleScene.Tap(ExampleScene.DropKey);
            PrintResource(_scene.Stones[1]);
            InputSystem.SetValue(ExampleScene.MoveStick, new Vector2(0f, 0f));
            Console.WriteLine("Drop key for the last piece, standing:");
            ExampleScene.Tap(ExampleScene.DropKey);
            ExampleScene.Frames(0.3f);
            PrintResource(_scene.Stones[0]);
            PrintCarrier(_scene.Player);

            Title("Equip rules");
            EquipmentPlayerManager equipment = ExampleScene.Get<EquipmentPlayerManager>(_scene.Player);
            _scene.Aim(_scene.Logs[0]);
            ExampleScene.Tap(ExampleScene.InteractKey);
            Console.WriteLine($"Carrying, empty hands: equip Axe {equipment.Equip(new Item("Axe"))}");
            ExampleScene.Frames(0.5f);
            ExampleScene.Tap(ExampleScene.DropKey);
            Console.WriteLine($"Not carrying: equip Axe {equipment.Equip(new Item("Axe"))}, Torch in the second hand {equipment.Equip(new Item("Torch"), true)}");
            ExampleScene.Tap(ExampleScene.InteractKey);
            Console.WriteLine($"Carrying, both hands full: equip Saw {equipment.Equip(new Item("Saw"))}");

            Title("Hit sound");
            Console.WriteLine("Hard hit (impulse 1):");
            _scene.Logs[2].SendMessage("OnCollisionEnter", new Collision { impulse = new Vector3(0f, 1f, 0f) });
            Console.WriteLine("Soft hit (impulse 0.5):");
            _scene.Logs[2].SendMessage("OnCollisionEnter", new Collision { impulse = new Vector3(0f, 0.5f, 0f) });

            Title("Non-player carrier");
            InteractionObjectManager porter = ExampleScene.Get<InteractionObjectManager>(_scene.Carrier);
            ILargeResourceObjectManager porterCarrier = ExampleScene.Get<ILargeResourceObjectManager>(_scene.Carrier);
            porter.Interact(ExampleScene.Get<IInteractableObjectManager>(_scene.Logs[1]), default);
            porter.Interact(ExampleScene.Get<IInteractableObjectManager>(_scene.Logs[2]), default);
            PrintCarrier(_scene.Carrier);
            porterCarrier.DropResource();
            PrintCarrier(_scene.Carrier);
            porter.Interact(ExampleScene.Get<IInteractableObjectManager>(_scene.Logs[2]), default);
            porterCarrier.DropAllResources();
            PrintCarrier(_scene.Carrier);
        }

        private static void PrintResource(GameObject p_resource)
        {
            Rigidbody body = p_resource.GetComponent<Rigidbody>();
            Console.WriteLine($"{p_resource.name}: on {p_resource.transform.parent?.name ?? "the ground"} at {p_resource.transform.localPosition}, "
                + $"collisions {body.detectCollisions}, constraints {body.constraints}, shadow {p_resource.GetComponentInChildren<Renderer>().shadowCastingMode}, velocity {body.velocity}");
        }

        private static void PrintCarrier(GameObject p_carrier)
        {
            ILargeResourceObjectManager carrier = ExampleScene.Get<ILargeResourceObjectManager>(p_carrier);
            string carried = string.Join(", ", carrier.GetAllResources().Select(resource => resource.GO.name));
            Console.Write($"{p_carrier.name}: carrying {carrier.IsCarrying} ({carrier.CurrentType?.Name ?? "nothing"}: {carried})");
            if (p_carrier == _scene.Player)
            {
                EquipmentPlayerManager equipment = ExampleScene.Get<EquipmentPlayerManager>(p_carrier);
                Console.Write($", animation set {ExampleScene.Get<AnimatorObjectManager>(p_carrier).CurrentSet?.name ?? "none"}, "
                    + $"tools shown {equipment.IsToolInHandShown}, notes {_scene.Container.GetElement<TutorialNotesSceneManager>().Notes.Count}");
            }
            Console.WriteLine();
        }

        private static void Title(string p_title)
        {
            Console.WriteLine();
            Console.WriteLine($"== {p_title} ==");
        }

        private static void PrintInstalledScene()
        {
            Title("Scene installed");
            foreach (ObjectInstaller installer in UnityEngine.Object.FindObjectsOfType<ObjectInstaller>())
            {
                Console.WriteLine($"{installer.gameObject.name}: {string.Join(", ", installer.Container.Elements.Select(element => element.GetType().Name))}");
            }
            PrintRack();

            foreach (uint id in new[] { 101u, 102u, 103u })
            {
                LargeResourceTypeSO type = _scene.Container.Project.Databases.GetDatabaseElement<LargeResourceTypeSO>(new UintID(id));
                Console.WriteLine($"Type {id}: asset {type.name}, name '{type.Name}', element name '{type.ElementName}'");
            }
        }

        private static void PrintRack()
        {
            ILargeResourceStorageObjectManager rack = ExampleScene.Get<ILargeResourceStorageObjectManager>(_scene.Rack);
            string pieces = string.Join(", ", Enumerable.Range(0, 2).Select(i => _scene.Rack.transform.GetChild(i))
                .Select(container => $"{container.name} {Enumerable.Range(0, container.childCount).Count(i => container.GetChild(i).gameObject.activeSelf)}/{container.childCount}"));
            Console.WriteLine($"Rack: CurrentAmount {rack.CurrentAmount}, IsEmpty {rack.IsEmpty}, CurrentType {rack.CurrentType?.name ?? "none"}, visible pieces: {pieces}");
        }
    }
}
