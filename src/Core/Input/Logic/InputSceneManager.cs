/*
 * Holds the gameplay input layout passed in by the scene installer, registered in the scene
 * container so other managers can reach it.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Input.Logic
{
    public class InputSceneManager : LogicManager<ISceneContainer>, IInputSceneManager
    {
        public GameplayInputLayout GameplayInputLayout { get; }

        public InputSceneManager(ISceneContainer p_container, GameplayInputLayout p_gameplayInputLayout) : base(p_container)
        {
            GameplayInputLayout = p_gameplayInputLayout;
        }
    }
}
