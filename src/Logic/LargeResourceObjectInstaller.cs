/*
 * Creates a LargeResourceObjectManager for this object's container with the serialized slot and
 * bone config, and keeps no reference to it.
 */
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.LargeResources.Data;
using UnityEngine;



namespace ElleLia.VF.LargeResources.Logic
{
    public class LargeResourceObjectInstaller : ObjectContainerInstaller
    {
        [SerializeField] private LargeResourcesObjectConfigSO _config;
        
        
        
        public override void Install()
        {
           _ = new LargeResourceObjectManager(this.Container, _config);
        }
    }
}
