namespace ElleLia.VF.Notification.Logic
{
    /// <summary>
    /// Shows notifications to the player.
    /// </summary>
    public interface INotificationSceneManager
    {
        void Print(LocalizedNotification p_notification);
    }
}
