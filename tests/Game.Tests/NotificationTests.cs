/*
 * Drives the NotificationManager singleton through scheduling, cancelling, text replacement, tag
 * and group replacement, and clearing. It checks the results through the manager's debug log and
 * its JSON dump.
 */
using System.IO;
using Xunit;

public class NotificationTests : SceneTest
{
	public NotificationTests()
	{
		Boot();
	}

	[Fact]
	public void SchedulingCancellingReplacingAndClearing()
	{
		NotificationManager manager = NotificationManager.Instance;
		manager.Schedule(60, "first", "Go", 1);
		manager.ScheduleWithTag(120, "promo", "second", "Open", 2);
		manager.Schedule(60, "third", "Go", 3);
		// Cancel and FindMatchReplace each return the number of notifications they affected, 1 in
		// both cases here.
		Assert.Equal(1, manager.Cancel(0));
		Assert.Equal(1, manager.FindMatchReplace("second", "second!"));

		string log = manager.GetScheduledNotificationDebugLog();
		Assert.Contains("Number:1, Fired:False, GroupID:2\nTAGID:promo\nMessage: second!\nButton:  Open", log);
		Assert.Contains("Message: third", log);

		string json = manager.GetScheduledNotificationJSON();
		Assert.StartsWith("{ \"notifications\": [", json);
		Assert.Contains("\"bodyText\": \"second!\"", json);

		// Clearing the promo tag removes one notification; once everything is cleared, the JSON
		// holds an empty notifications array.
		Assert.Equal(1, manager.ClearNotificationsWithTag("promo"));
		Assert.Equal(0, manager.ClearAllNotifications());
		Assert.Equal("{ \"notifications\": []}", manager.GetScheduledNotificationJSON());
	}

	[Fact]
	public void GroupUpdatesReplaceTheWholeGroup()
	{
		NotificationManager manager = NotificationManager.Instance;
		manager.Schedule(10, "a", "Go", 3);
		manager.Schedule(10, "b", "Go", 3);
		// Replacing a group removes every notification with that group ID, so a and b are gone and
		// only c is left in group 3.
		manager.ScheduleReplacingGroup(10, "c", "Go", 3);
		manager.ScheduleReplacingGroupWithTag(10, "t", "d", "Go", 4);
		string log = manager.GetScheduledNotificationDebugLog();
		Assert.DoesNotContain("Message: a", log);
		Assert.DoesNotContain("Message: b", log);
		// An untagged notification prints an empty TAGID line.
		Assert.Contains("GroupID:3\nTAGID:\nMessage: c", log);
		Assert.Contains("GroupID:4\nTAGID:t\nMessage: d", log);
	}
}
