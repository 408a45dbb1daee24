using ElleLia.Core.Animator.Data;

namespace ElleLia.Core.Animator.Logic
{
    /// <summary>
    /// Plays a character's actions through the animation set it is in.
    /// </summary>
    public interface IAnimatorObjectManager
    {
        void EnterSet(AnimationSetSO p_set);
        void ExitSet();
        AnimationPlayback Play(AnimationActionSO p_action, AnimationPlayConfiguration p_configuration = default);
    }
}
