using ElleLia.Core.Save.Logic;

namespace ElleLia.VF.Save.Logic
{
    /// <summary>
    /// An object whose state goes into the save file, under its register ID.
    /// </summary>
    public interface ISavableObjectManager
    {
        string SaveRegisterID { get; }
        bool CanSaveObject { get; }

        void Save(ISaveRegisterController p_register);
        void Load(ILoadRegisterController p_register);
    }
}
