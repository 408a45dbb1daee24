/*
 * Plays a character's actions by looking each one up, by set mode, in the set last passed to
 * EnterSet. The returned playback's Ended callbacks run once the found animation's length has
 * passed, timed by a coroutine on the project's coroutine manager. EnterSet and ExitSet only swap
 * the current set, so nothing already playing is stopped.
 */
using ElleLia.Core.Animator.Data;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Management.Logic;
using UnityEngine;

namespace ElleLia.Core.Animator.Logic
{
    /// <summary>
    /// Keeps the set a character is in; an action the set has no animation for ends on the next frame.
    /// </summary>
    public class AnimatorObjectManager : LogicManager<IObjectContainer>, IAnimatorObjectManager
    {
        private readonly ICoroutinesProjectManager _coroutinesManager;

        private AnimationSetSO _currentSet = null;

        public AnimationSetSO CurrentSet => _currentSet;

        public AnimatorObjectManager(IObjectContainer p_container) : base(p_container)
        {
            // This is a required lookup, so construction throws unless the project already holds a
            // coroutine manager; SceneInstaller creates that manager before it installs any
            // object.
            _coroutinesManager = Container.Scene.Project.GetElement<ICoroutinesProjectManager>(true);
        }

        public void EnterSet(AnimationSetSO p_set)
        {
            _currentSet = p_set;
        }

        public void ExitSet()
        {
            _currentSet = null;
        }

        public AnimationPlayback Play(AnimationActionSO p_action, AnimationPlayConfiguration p_configuration = default)
        {
            // With no current set the result is null, so the playback waits zero seconds.
            AnimationDataSO animation = _currentSet?.GetAnimation(p_action, p_configuration.PlaySetMode);
            Debug.Log($"{Container.GameObject.name} plays {animation?.name ?? "nothing"} for {p_action.name}");

            AnimationPlayback playback = new AnimationPlayback();
            // Run yields before it invokes anything, so callers can still attach Ended callbacks
            // to the returned playback after Play returns.
            _coroutinesManager.StartCoroutine(playback.Run(animation == null ? 0f : animation.Length), this);
            return playback;
        }
    }
}
