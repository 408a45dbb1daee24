using System;
using UnityEngine;

namespace ElleLia.Core.Animator.Data
{
    /// <summary>
    /// The animations a character plays while in this set, such as carrying one kind of resource.
    /// </summary>
    [CreateAssetMenu(menuName = "Animation/Animation Set", fileName = "Animation_Set")]
    public class AnimationSetSO : ScriptableObject
    {
        [SerializeField]
        private AnimationDataSO[] _animations = null;

        /// <summary>
        /// Null when the set has no animation for that action and mode.
        /// </summary>
        public AnimationDataSO GetAnimation(AnimationActionSO p_action, PlaySetMode p_mode)
        {
            return Array.Find(_animations, animation => animation.AnimationAction == p_action && animation.PlaySetMode == p_mode);
        }
    }
}
