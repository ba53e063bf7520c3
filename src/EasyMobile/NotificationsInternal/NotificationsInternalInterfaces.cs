/*
 * Internal contracts for platform notification code. A local notification client is initialized
 * with settings and a listener, and IsInitialized reports whether that has happened. The client
 * then schedules notifications, either at a date or after a delay with optional repetition,
 * cancels them by id or all at once, and clears delivered ones. The listener exposes events for
 * opened local and remote notifications, native foreground and background handlers, and a Firebase
 * message callback.
 */
using System;

namespace EasyMobile.NotificationsInternal
{
    internal interface ILocalNotificationClient
    {
        void Init(NotificationsSettings settings, INotificationListener listener);

        bool IsInitialized();

        void ScheduleLocalNotification(string id, DateTime triggerDate, NotificationContent content);

        void ScheduleLocalNotification(string id, TimeSpan delay, NotificationContent content);

        void ScheduleLocalNotification(string id, TimeSpan delay, NotificationContent content, NotificationRepeat repeat);

        /// <summary>
        /// Pending requests come back through the callback rather than as a return value.
        /// </summary>
        void GetPendingLocalNotifications(Action<NotificationRequest[]> callback);

        void CancelPendingLocalNotification(string id);

        void CancelAllPendingLocalNotifications();

        void RemoveAllDeliveredNotifications();
    }

    internal interface INotificationListener
    {
        event Action<LocalNotification> LocalNotificationOpened;

        event Action<RemoteNotification> RemoteNotificationOpened;

        string Name { get; }

        NativeNotificationHandler NativeNotificationFromForegroundHandler { get; }

        NativeNotificationHandler NativeNotificationFromBackgroundHandler { get; }

        Action<Firebase.Messaging.MessageReceivedEventArgs> OnFirebaseNotificationReceived { get; }
    }
}
