namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Holds the elements (managers, databases) of one level: the project, a scene or an object.
    /// </summary>
    public interface IElementContainer
    {
        void AddElement(object p_element);

        /// <summary>
        /// The first element of that type; when there is none, null, or an exception if it is required.
        /// </summary>
        T GetElement<T>(bool p_required = false);
    }
}
