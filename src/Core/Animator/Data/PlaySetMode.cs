namespace ElleLia.Core.Animator.Data
{
    /// <summary>
    /// Whether an action plays inside the current set or as the set's exit.
    /// </summary>
    public enum PlaySetMode
    {
        InSet,
        ExitSet,
    }
}
