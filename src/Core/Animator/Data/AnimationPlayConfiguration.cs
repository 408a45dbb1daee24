/*
 * Options for one Play call; the default value selects InSet animations.
 */
namespace ElleLia.Core.Animator.Data
{
    public struct AnimationPlayConfiguration
    {
        public PlaySetMode PlaySetMode;
    }
}
