/*
 * Install gives the player a MovementPlayerManager built on its Container.
 */
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Movement.Logic
{
    public class MovementPlayerInstaller : ObjectContainerInstaller
    {
        public override void Install()
        {
            _ = new MovementPlayerManager(Container);
        }
    }
}
