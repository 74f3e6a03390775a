/// <summary>
/// Pairs a notification with the action taken when it was opened.
/// </summary>
public class OSNotificationOpenedResult {    
    public OSNotificationAction action;
    public OSNotification notification;
}
