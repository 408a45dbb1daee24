using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Registers itself in its container on construction, so installers need not keep the instance.
    /// </summary>
    public abstract class LogicManager<T> : ILogicManager<T> where T : IElementContainer
    {
        public T Container { get; }

        protected LogicManager(T p_container)
        {
            Container = p_container;
            Container.AddElement(this);
        }
    }
}
