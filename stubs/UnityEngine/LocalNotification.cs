// Stands in for the device's local notifications (Unity's UnityEngine.iOS.LocalNotification and NotificationServices):
// what is scheduled is kept (and logged) until cancelled; nothing is shown.
using System;
using System.Collections.Generic;

namespace UnityEngine.iOS
{
	public enum CalendarUnit { Day = 16 }

	public sealed class LocalNotification
	{
		public DateTime fireDate { get; set; }
		public string alertBody { get; set; }
		public CalendarUnit repeatInterval { get; set; }
	}

	public sealed class NotificationServices
	{
		static readonly List<LocalNotification> scheduled = new List<LocalNotification>();
		public static LocalNotification[] scheduledLocalNotifications { get { return scheduled.ToArray(); } }
		public static void ScheduleLocalNotification(LocalNotification notification)
		{
			scheduled.Add(notification);
			Debug.Log("local notification at " + notification.fireDate.ToString("yyyy-MM-dd HH:mm:ss") + ": " + notification.alertBody);
		}
		public static void CancelAllLocalNotifications() { scheduled.Clear(); }
	}
}
