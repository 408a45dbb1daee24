using UnityEngine;

namespace ElleLia.Core.Animator.Data
{
    /// <summary>
    /// What a character does (take, throw...); each animation set gives the animation that plays for it.
    /// </summary>
    [CreateAssetMenu(menuName = "Animation/Animation Action", fileName = "Animation_Action")]
    public class AnimationActionSO : ScriptableObject
    {
    }
}
