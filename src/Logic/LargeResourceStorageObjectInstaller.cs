/*
 * Scene component that builds the rack's storage manager from its inspector config and per-type
 * rack data, exposing the result through Manager.
 */
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.LargeResources.Data;
using UnityEngine;

namespace ElleLia.VF.LargeResources.Logic
{
    public class LargeResourceStorageObjectInstaller : ObjectContainerInstaller
    {
        [SerializeField]
        private LargeResourceStorageRackConfigSO _config = null;
        [SerializeField, HideInInspector]
        private LargeResourceStorageRackData[] _datas = null;

        public ILargeResourceStorageObjectManager Manager { get; private set; } = null;

        public override void Install()
        {
            // Manager stays null until Install runs.
            Manager = new LargeResourceStorageObjectManager(Container, _config, _datas);
        }

        private void ChangeConfigHandler()
        {
        }
    }
}
