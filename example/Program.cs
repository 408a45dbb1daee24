using System;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.LargeResources.Logic;
using UnityEngine;

namespace ElleLia.Example
{
    /// <summary>
    /// The start: loads the example scene, starts it, and runs each job of the module in it, printing what
    /// happened. Lines from the program itself (sounds, notifications, notes, animations) come in between.
    /// </summary>
    public static class Program
    {
        private static ExampleScene _scene;

        public static void Main()
        {
            _scene = ExampleScene.Load();
            _scene.Start();
            PrintInstalledScene();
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
