using System.Collections;
using UnityEngine;

namespace ElleLia.Core.Management.Logic
{
    /// <summary>
    /// Runs coroutines for plain classes, which have no behaviour of their own to run them on.
    /// </summary>
    public interface ICoroutinesProjectManager
    {
        Coroutine StartCoroutine(IEnumerator p_routine, object p_owner);

        /// <summary>
        /// A null coroutine is ignored.
        /// </summary>
        void StopCoroutine(Coroutine p_coroutine, object p_owner);
    }
}
