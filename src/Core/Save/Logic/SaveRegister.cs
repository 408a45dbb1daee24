using System.Collections.Generic;
using System.Text.Json;

namespace ElleLia.Core.Save.Logic
{
    /// <summary>
    /// One object's saved values, kept as JSON so they can be written to a file and read back.
    /// </summary>
    public class SaveRegister : ISaveRegisterController, ILoadRegisterController
    {
        public Dictionary<uint, JsonElement> Values { get; }

        public SaveRegister(Dictionary<uint, JsonElement> p_values = null)
        {
            Values = p_values ?? new Dictionary<uint, JsonElement>();
        }

        public void SetValue<T>(uint p_key, T p_value)
        {
            Values[p_key] = JsonSerializer.SerializeToElement(p_value);
        }

        public T GetValue<T>(uint p_key)
        {
            return Values.TryGetValue(p_key, out JsonElement value) ? value.Deserialize<T>() : default;
        }
    }
}
