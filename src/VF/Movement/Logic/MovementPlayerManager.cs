/*
 * Exposes the gameplay Move action's value as the player's move input, read anew on each access of
 * MoveVector rather than cached.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Input.Logic;
using UnityEngine;

namespace ElleLia.VF.Movement.Logic
{
    public class MovementPlayerManager : LogicManager<IObjectContainer>, IMovementPlayerManager
    {
        private readonly IInputSceneManager _inputSceneManager;

        public Vector2 MoveVector => _inputSceneManager.GameplayInputLayout.Move.Action.ReadValue<Vector2>();

        public MovementPlayerManager(IObjectContainer p_container) : base(p_container)
        {
            // The scene's input manager is looked up once, at construction.
            _inputSceneManager = Container.Scene.GetElement<IInputSceneManager>(true);
        }
    }
}
