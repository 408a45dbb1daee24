/*
 * Checks the configuration data and the freshly started scene: slot and bone counts from the carry
 * config, which types the rack accepts, type names, lookup by ID through the project databases,
 * and the rack's empty start. The assembly attribute turns off parallel test runs for the whole
 * test assembly, so no two scenes and log handlers are active at the same time.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Example;
using ElleLia.VF.LargeResources.Data;
using ElleLia.VF.LargeResources.Logic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElleLia.Tests
{
    /// <summary>
    /// The data rules the jobs rest on, and the scene as installed.
    /// </summary>
    public class DataRulesTests : SceneTest
    {
        [Fact]
        public void SlotsAndBonesComeFromTheDefaultsOrTheTypesOverride()
        {
            LargeResourcesObjectConfigSO config = _scene.CarryConfig;

            // The carry config reports three slots.
            Assert.Equal(3, config.GetMaxSlots());
            // Stone has its own three bones.
            Assert.Equal(3, config.GetTypeBones(_scene.StoneType).Length);
            // Log has no bones of its own, so the very same default array instance is returned,
            // not a copy.
            Assert.Same(config.DefaultBones, config.GetTypeBones(_scene.LogType));
        }

        [Fact]
        public void RackConfigFindsAcceptedTypesOnly()
        {
            LargeResourceStorageRackConfigSO config = ExampleScene.Get<ILargeResourceStorageObjectManager>(_scene.Rack).Config;

            // Stone is accepted at index 1.
            Assert.Same(_scene.StoneType, config.GetType(_scene.StoneType).Type);
            Assert.Equal(1, config.GetTypeIndex(_scene.StoneType));
            // A crate is not accepted: the lookup gives null and the index lookup gives -1.
            Assert.Null(config.GetType(_scene.CrateType));
            Assert.Equal(-1, config.GetTypeIndex(_scene.CrateType));
        }

        [Fact]
        public void TypeNamesFallBackToTheAssetName()
        {
            Assert.Equal("Log", _scene.LogType.Name);
            // For the stone, Name equals the asset name while ElementName is different.
            Assert.Equal("Stone_Large_Resource_Type", _scene.StoneType.Name);
            Assert.Equal("Stone", _scene.StoneType.ElementName);
        }

        [Fact]
        public void TypesAreFoundBackByIDThroughTheDatabases()
        {
            DatabasesContainer databases = _scene.Container.Project.Databases;

            // Lookup by ID returns the same stone type instance; an ID with no element gives null.
            Assert.Same(_scene.StoneType, databases.GetDatabaseElement<LargeResourceTypeSO>(new UintID(102u)));
            Assert.Null(databases.GetDatabaseElement<LargeResourceTypeSO>(new UintID(999u)));
        }

        [Fact]
        public void RackStartsEmptyWithEveryPieceHidden()
        {
            ILargeResourceStorageObjectManager rack = ExampleScene.Get<ILargeResourceStorageObjectManager>(_scene.Rack);

            Assert.True(rack.IsEmpty);
            Assert.Equal(0, rack.CurrentAmount);
            // The first two children of the rack are the containers the tests index by type.
            for (int i = 0; i < 2; i++)
            {
                Transform container = _scene.Rack.transform.GetChild(i);
                Assert.True(container.gameObject.activeSelf);
                for (int piece = 0; piece < container.childCount; piece++)
                {
                    // Each container is active, but every piece in it starts hidden.
                    Assert.False(container.GetChild(piece).gameObject.activeSelf);
                }
            }
        }
    }
}
