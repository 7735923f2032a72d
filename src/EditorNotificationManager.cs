/*
 * Keeps scheduled notifications in an in-memory list instead of a device, so they can be recorded
 * and inspected. The protected add methods build a NotificationData with an absolute Unix time and
 * append it. The cancel and clear methods remove entries by number, tag, body text or group and
 * return how many were removed. The JSON and debug-log methods read the same list back, and the
 * permission, token and launch-tag calls do nothing or return empty strings.
 */
using System.Linq;
using System.Collections.Generic;

/**
* EditorNotificationManager.cs
* The notifications that happen in the editor, just to let people know they were created.
*/
public class EditorNotificationManager : NotificationManager
{
	/// <summary>
	/// The only store, kept in insertion order, which the debug log and JSON output follow.
	/// </summary>
	private List<NotificationData> m_notificationList;

	public EditorNotificationManager()
	{
		m_notificationList = new List<NotificationData>();
	}

	public override void AskForNotificationPermission()
	{
	}

	public override int Cancel(int which)
	{
		// Numbers come from the list length at add time, so after a removal a new entry can share
		// a number with an older one, and both are removed here.
		return m_notificationList.RemoveAll(x => x.number == which);
	}
	public override int ClearAllNotifications()
	{
		m_notificationList.Clear();
		// Returns 0 rather than the count removed.
		return 0;
	}
    public override void ClearNotificationNumber()
    {
    }
	public override int ClearNotificationsWithTag(string tag)
	{
		return m_notificationList.RemoveAll(x => x.notificationType == tag);
	}
	public override int ClearWrongLanguageNotifications()
	{
		return 0;
	}
    public override int FindMatchRemove(string bodyText)
    {
        return m_notificationList.RemoveAll(x => x.bodyText == bodyText);
    }
	public override int FindMatchReplace(string original, string replaceText)
	{
		// SingleOrDefault throws if two entries share this body text, so at most one entry is ever
		// rewritten.
		NotificationData notificationData = m_notificationList.SingleOrDefault(x => x.bodyText == original);

		if (notificationData != null)
		{
			notificationData.bodyText = replaceText;
			return 1;
		}
		return 0;
	}
	public override string GetNotificationServicesDeviceToken()
	{
		return string.Empty;
	}
    public override string LaunchNotificationTag()
    {
        return string.Empty;
    }

	protected override int add(int secondsAfterNow, string bodyText, string buttonText, int groupId)
	{
		addNotification(secondsAfterNow,bodyText, buttonText, groupId);
		return 0; 
	}
	protected override int addWithTag(int secondsAfterNow, string tag, string bodyText, string buttonText, int groupId)
	{
        addNotification(secondsAfterNow, bodyText, buttonText, groupId, tag);
        return 0;
	}
	private void addNotification(int secondsAfterNow, string bodyText, string buttonText, int groupId, string tag = "")
	{
		NotificationData notificationData = new NotificationData();
		notificationData.bodyText = bodyText;
		notificationData.buttonText = buttonText;
		notificationData.groupId = groupId;
		notificationData.notificationType = tag;
		// With entries numbered 0, 1 and 2, removing 0 leaves a count of 2, so the next entry also
		// gets number 2.
		notificationData.number = m_notificationList.Count;
        // Stores an absolute time: a delay of 60 gives the Unix timestamp one minute after now, in
        // UTC.
        notificationData.time = CSRDateTime.DateTimeToUnixTimestamp(CSRDateTime.UtcNow.AddSeconds(secondsAfterNow));
		m_notificationList.Add(notificationData);
	}
	protected override int findMatchUpdate(int secondsAfterNow, string bodyText, string buttonText, int groupId)
	{
        // Drops every earlier entry in this group before adding, so the new entry replaces them.
        m_notificationList.RemoveAll(x => x.groupId == groupId);
		addNotification(secondsAfterNow,bodyText,buttonText,groupId, string.Empty);
		return 0;
	}
	protected override int findMatchUpdateTag(int secondsAfterNow, string tag, string bodyText, string buttonText, int groupId)
	{
        m_notificationList.RemoveAll(x => x.groupId == groupId);
		addNotification(secondsAfterNow, bodyText, buttonText, groupId, tag);
        return 0;
    }
	public override string GetScheduledNotificationJSON()
	{
		// Wraps the array in an object under the key "notifications".
		return "{ \"notifications\": " + JsonConverter.SerializeObject(m_notificationList.ToArray(), true) + "}";
	}
	public override string GetScheduledNotificationDebugLog()
	{
		string debugLog = string.Empty;
		foreach(NotificationData data in m_notificationList)
		{
            string time;
            System.DateTime timeStamp = CSRDateTime.UnixTimeStampToDateTime(data.time);
            // Converts the stored Unix time back to a date, written day first.
            time = timeStamp.ToString(@"dd/MM/yyyy HH:mm:ss");

			debugLog += "Time:" + time + 
				", Number:" + data.number +
				", Fired:" + data.isFired + 
				", GroupID:" + data.groupId +
				"\nTAGID:" + data.notificationType +
				"\nMessage: " + data.bodyText +
				"\nButton:  " + data.buttonText +
				"\n\n";
		}
		return debugLog;
	}
}

[System.Serializable]
public class NotificationData
{
	public long time;
	public string notificationType;
	public string bodyText;
	public string buttonText;
	public int number;
	public bool isFired;
    public int groupId;

	public NotificationData()
	{
	}
}
