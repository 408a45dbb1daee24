namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Called when the object is destroyed.
    /// </summary>
    public interface IDisposeElement
    {
        void DisposeElement();
    }
}
