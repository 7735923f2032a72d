/// <summary>
/// Local notifications of the platform. The public scheduling calls hand their arguments on to the
/// platform's add and update calls.
/// </summary>
public abstract class NotificationManager
{
	/// <summary>
	/// Set by the constructor, so it holds the subclass instance constructed most recently; it is
	/// null until one is made.
	/// </summary>
	public static NotificationManager Instance { get; private set; }

	protected NotificationManager()
	{
		Instance = this;
	}

	public abstract void AskForNotificationPermission();
	public abstract int Cancel(int which);
	public abstract int ClearAllNotifications();
	public abstract void ClearNotificationNumber();
	public abstract int ClearNotificationsWithTag(string tag);
	public abstract int ClearWrongLanguageNotifications();
	public abstract int FindMatchRemove(string bodyText);
	public abstract int FindMatchReplace(string original, string replaceText);
	public abstract string GetNotificationServicesDeviceToken();
	public abstract string LaunchNotificationTag();
	public abstract string GetScheduledNotificationJSON();
	public abstract string GetScheduledNotificationDebugLog();

	public int Schedule(int secondsAfterNow, string bodyText, string buttonText, int groupId)
	{
		return add(secondsAfterNow, bodyText, buttonText, groupId);
	}

	/// <summary>
	/// Like Schedule, with a tag added; the tag is handed on to addWithTag as its second argument.
	/// </summary>
	public int ScheduleWithTag(int secondsAfterNow, string tag, string bodyText, string buttonText, int groupId)
	{
		return addWithTag(secondsAfterNow, tag, bodyText, buttonText, groupId);
	}

	/// <summary>Replaces the notifications of the group with this one.</summary>
	public int ScheduleReplacingGroup(int secondsAfterNow, string bodyText, string buttonText, int groupId)
	{
		// Goes through findMatchUpdate rather than add, so replacing the group's notifications is
		// left to the subclass.
		return findMatchUpdate(secondsAfterNow, bodyText, buttonText, groupId);
	}

	/// <summary>
	/// The tagged counterpart of ScheduleReplacingGroup: the same group replacement, going through
	/// findMatchUpdateTag with the tag as well.
	/// </summary>
	public int ScheduleReplacingGroupWithTag(int secondsAfterNow, string tag, string bodyText, string buttonText, int groupId)
	{
		return findMatchUpdateTag(secondsAfterNow, tag, bodyText, buttonText, groupId);
	}

	/// <summary>
	/// Subclasses implement these four for the platform; within this class, the public scheduling
	/// calls are their only callers, each mapping to one of them in order: add, addWithTag,
	/// findMatchUpdate, findMatchUpdateTag.
	/// </summary>
	protected abstract int add(int secondsAfterNow, string bodyText, string buttonText, int groupId);
	protected abstract int addWithTag(int secondsAfterNow, string tag, string bodyText, string buttonText, int groupId);
	protected abstract int findMatchUpdate(int secondsAfterNow, string bodyText, string buttonText, int groupId);
	protected abstract int findMatchUpdateTag(int secondsAfterNow, string tag, string bodyText, string buttonText, int groupId);
}
