/*
 * Gives scene code the gameplay inputs that were built when the scene started.
 */
namespace ElleLia.Core.Input.Logic
{
    public interface IInputSceneManager
    {
        GameplayInputLayout GameplayInputLayout { get; }
    }
}
