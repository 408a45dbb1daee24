using System;
using System.Collections;
using UnityEngine;

namespace ElleLia.Core.Animator.Logic
{
    /// <summary>
    /// An animation that is playing; Ended callbacks run once its length has passed in game time.
    /// </summary>
    public class AnimationPlayback
    {
        private Action _ended = null;

        public void Ended(Action p_callback)
        {
            _ended += p_callback;
        }

        internal IEnumerator Run(float p_length)
        {
            yield return new WaitForSeconds(p_length);
            _ended?.Invoke();
        }
    }
}
