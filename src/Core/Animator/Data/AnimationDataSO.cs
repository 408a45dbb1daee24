using UnityEngine;

namespace ElleLia.Core.Animator.Data
{
    /// <summary>
    /// One animation of a set: the action it plays for, in which set mode, and its length in seconds.
    /// </summary>
    [CreateAssetMenu(menuName = "Animation/Animation Data", fileName = "Animation_Data")]
    public class AnimationDataSO : ScriptableObject
    {
        [SerializeField]
        private AnimationActionSO _animationAction = null;
        [SerializeField]
        private PlaySetMode _playSetMode = PlaySetMode.InSet;
        [SerializeField, Min(0)]
        private float _length = 0f;

        public AnimationActionSO AnimationAction => _animationAction;
        public PlaySetMode PlaySetMode => _playSetMode;
        public float Length => _length;
    }
}
