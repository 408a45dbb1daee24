using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// A manager that lives in a container (project, scene or object).
    /// </summary>
    public interface ILogicManager<T> where T : IElementContainer
    {
        T Container { get; }
    }
}
