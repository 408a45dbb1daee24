using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Save.Logic;
using UnityEngine;

namespace ElleLia.VF.Save.Logic
{
    /// <summary>
    /// Writes the registers of every savable object in the scene to a file, and reads them back into the
    /// objects. Each register is keyed by its object's name and its SaveRegisterID.
    /// </summary>
    public class SaveSceneManager : LogicManager<ISceneContainer>
    {
        public SaveSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public void Save(string p_path)
        {
            Dictionary<string, Dictionary<uint, JsonElement>> registers = new Dictionary<string, Dictionary<uint, JsonElement>>();
            foreach (KeyValuePair<string, ISavableObjectManager> savable in GetSavableObjects())
            {
                SaveRegister register = new SaveRegister();
                savable.Value.Save(register);
                registers[savable.Key] = register.Values;
            }

            File.WriteAllText(p_path, JsonSerializer.Serialize(registers));
        }

        /// <summary>
        /// Objects that the file has no register for are left as they are.
        /// </summary>
        public void Load(string p_path)
        {
            Dictionary<string, Dictionary<uint, JsonElement>> registers = JsonSerializer.Deserialize<Dictionary<string, Dictionary<uint, JsonElement>>>(File.ReadAllText(p_path));
            foreach (KeyValuePair<string, ISavableObjectManager> savable in GetSavableObjects())
            {
                if (registers.TryGetValue(savable.Key, out Dictionary<uint, JsonElement> values))
                {
                    savable.Value.Load(new SaveRegister(values));
                }
            }
        }

        private static IEnumerable<KeyValuePair<string, ISavableObjectManager>> GetSavableObjects()
        {
            foreach (ObjectInstaller installer in Object.FindObjectsOfType<ObjectInstaller>())
            {
                ISavableObjectManager savable = installer.Container?.GetElement<ISavableObjectManager>();
                if (savable != null && savable.CanSaveObject)
                {
                    yield return new KeyValuePair<string, ISavableObjectManager>($"{installer.gameObject.name}/{savable.SaveRegisterID}", savable);
                }
            }
        }
    }
}
