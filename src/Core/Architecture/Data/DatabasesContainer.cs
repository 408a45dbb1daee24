namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// The project's databases, each one an element.
    /// </summary>
    public class DatabasesContainer : ElementContainer
    {
        /// <summary>
        /// Looks the ID up in the database of T's kind; null when there is no such database or element.
        /// </summary>
        public T GetDatabaseElement<T>(UintID p_id) where T : DatabaseElementSO
        {
            return GetElement<DatabaseSO<T>>()?.GetElementByID(p_id.Value);
        }
    }
}
