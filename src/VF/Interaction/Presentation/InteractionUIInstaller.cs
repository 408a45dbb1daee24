using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.UI.Data;
using UnityEngine;

namespace ElleLia.VF.Interaction.Presentation
{
    /// <summary>
    /// On the HUD, whose interaction panels are listed by index.
    /// </summary>
    public class InteractionUIInstaller : ObjectContainerInstaller
    {
        [SerializeField]
        private UiElement[] _panels = null;

        public override void Install()
        {
            _ = new InteractionUIController(Container, _panels);
        }
    }
}
