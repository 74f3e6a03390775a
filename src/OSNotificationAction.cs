/// <summary>
/// Holds a notification action's ID and whether the notification was opened or acted on.
/// </summary>
public class OSNotificationAction {    
    public enum ActionType {
        Opened,
        ActionTaken
    }

    public string actionID;
    public OSNotificationAction.ActionType type;
}
