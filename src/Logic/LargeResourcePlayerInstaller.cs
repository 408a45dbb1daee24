using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.LargeResources.Data;
using UnityEngine;



namespace ElleLia.VF.LargeResources.Logic
{
    /// <summary>
    /// Builds the player's carrier, which also gets the tutorial note to show.
    /// </summary>
    public class LargeResourcePlayerInstaller : ObjectContainerInstaller
    {
        [SerializeField] private LargeResourcesObjectConfigSO _config;
        [SerializeField] private DropLargeResourceTutorialNoteSO _dropLargeResourceTutorialNote;
        
        
        
        public override void Install()
        {
            // The instance is discarded. The manager's constructor is assumed to register it with
            // the container.
            _ = new LargeResourcePlayerManager(this.Container, _config, _dropLargeResourceTutorialNote);
        }
    }
}
