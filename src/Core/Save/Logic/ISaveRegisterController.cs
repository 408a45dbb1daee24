namespace ElleLia.Core.Save.Logic
{
    /// <summary>
    /// Where a savable object writes its values, one per key.
    /// </summary>
    public interface ISaveRegisterController
    {
        void SetValue<T>(uint p_key, T p_value);
    }
}
