namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Called once every installer of the object has run, so the object's other elements can be reached.
    /// </summary>
    public interface IInitializeElement
    {
        void InitializeElement();
    }
}
