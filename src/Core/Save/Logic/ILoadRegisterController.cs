namespace ElleLia.Core.Save.Logic
{
    /// <summary>
    /// Where a savable object reads back its values; a key that was never saved gives the default.
    /// </summary>
    public interface ILoadRegisterController
    {
        T GetValue<T>(uint p_key);
    }
}
