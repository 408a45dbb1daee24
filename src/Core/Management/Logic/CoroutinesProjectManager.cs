/*
 * Runs coroutines on a single MonoBehaviour given at construction, so plain classes can start and
 * stop them through the project container.
 */
using System.Collections;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.Core.Management.Logic
{
    public class CoroutinesProjectManager : LogicManager<ProjectContainer>, ICoroutinesProjectManager
    {
        private readonly MonoBehaviour _runner;

        public CoroutinesProjectManager(ProjectContainer p_container, MonoBehaviour p_runner) : base(p_container)
        {
            _runner = p_runner;
        }

        public Coroutine StartCoroutine(IEnumerator p_routine, object p_owner)
        {
            // The returned handle is what StopCoroutine later takes.
            return _runner.StartCoroutine(p_routine);
        }

        public void StopCoroutine(Coroutine p_coroutine, object p_owner)
        {
            if (p_coroutine != null)
            {
                // The coroutine is stopped through the same runner that started it, which Unity
                // requires.
                _runner.StopCoroutine(p_coroutine);
            }
        }
    }
}
