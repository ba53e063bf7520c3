namespace EasyMobile
{
    /// <summary>
    /// Defines the preset IosUserCategory objects which can be used easily in your codes.
    /// </summary>
    public static class EM_NotificationsConstants
    {
        /// <summary>
        /// Code refers to the category by this string, so it must match the configured category
        /// identifier exactly, dots included.
        /// </summary>
        public const string UserCategory_notification_category_test = "notification.category.test";
    }

    /// <summary>
    /// Options for requesting notifications authorization on iOS.
    /// </summary>
    [System.Flags]
    public enum NotificationAuthOptions
    {
        /// <summary>
        /// Request the authorization to interrupt the user with a sound, badge, alert and widget update.
        /// </summary>
        Alert = 1,

        /// <summary>
        /// Request the authorization to update the badge of the app’s notification icon.
        /// </summary>
        Badge = 2,

        /// <summary>
        /// Request the authorization to play a sound.
        /// </summary>
        Sound = 4,
    }

    /// <summary>
    /// Push notification providers.
    /// </summary>
    /// <see cref="NotificationsSettings"/>
    public enum PushNotificationProvider
    {
        /// <summary>
        /// Specifies none as the push provider.
        /// This is the same as turning off remote notification support.
        /// </summary>
        None,

        /// <summary>
        /// Specifies OneSignal as the push notification provider.
        /// </summary>
        OneSignal,

        /// <summary>
        /// Specifies Firebase as the push notification provider.
        /// </summary>
        Firebase
    }

    // Local notifications

    /// <summary>
    /// Recurring options of a local notification.
    /// </summary>
    public enum NotificationRepeat
    {
        /// <summary>
        /// No repeating.
        /// </summary>
        None,

        /// <summary>
        /// Repeating every minute.
        /// </summary>
        EveryMinute,

        /// <summary>
        /// Repeating every hour.
        /// </summary>
        EveryHour,

        /// <summary>
        /// Repeating every day.
        /// </summary>
        EveryDay,

        /// <summary>
        /// Repeating every week.
        /// </summary>
        EveryWeek
    }
}
