/*
 * Shows a notification only by writing its localized text to the log; Text resolves it from the
 * string table on each Print.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Notification.Logic
{
    public class NotificationSceneManager : LogicManager<ISceneContainer>, INotificationSceneManager
    {
        public NotificationSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public void Print(LocalizedNotification p_notification)
        {
            Debug.Log($"Notification: {p_notification.Text}");
        }
    }
}
