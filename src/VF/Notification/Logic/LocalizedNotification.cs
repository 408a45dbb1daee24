using UnityEngine.Localization;

namespace ElleLia.VF.Notification.Logic
{
    /// <summary>
    /// A notification whose text is an entry of a string table.
    /// </summary>
    public class LocalizedNotification
    {
        private readonly LocalizedString _text;

        public string Text => _text.GetLocalizedString();

        public LocalizedNotification(string p_entry, string p_table)
        {
            _text = new LocalizedString(p_table, p_entry);
        }
    }
}
