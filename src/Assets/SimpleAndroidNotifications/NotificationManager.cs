using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Notification icons
    /// </summary>
    public enum NotificationIcon
    {
        /// <summary>
        /// Choices for NotificationParams.SmallIcon. Bell is first, so it is the default value.
        /// </summary>
        Bell,
        Clock,
        Event,
        Heart,
        Message,
        Star
    }

    /// <summary>
    /// Settings for one notification. Sound, Vibrate and Light default to true, so callers must set
    /// them false to turn them off. Delay is measured from scheduling time.
    /// </summary>
    public class NotificationParams
    {
        /// <summary>
        /// Identifier of notification
        /// </summary>
        public int Id;

        /// <summary>
        /// Delay until notification is shown to the user
        /// </summary>
        public TimeSpan Delay;

        /// <summary>
        /// Notification title
        /// </summary>
        public string Title;

        /// <summary>
        /// Notification message
        /// </summary>
        public string Message;

        /// <summary>
        /// Message which is shown in status bar
        /// </summary>
        public string Ticker;

        /// <summary>
        /// Info on the icon
        /// </summary>
        public NotificationIcon SmallIcon;

        /// <summary>
        /// Icon's color
        /// </summary>
        public Color SmallIconColor;

        /// <summary>
        /// Path to the large icon
        /// </summary>
        public string LargeIcon;

        /// <summary>
        /// Should notification have a sound
        /// </summary>
        public bool Sound = true;

        /// <summary>
        /// Should device vibrate on notification 
        /// </summary>
        public bool Vibrate = true;

        /// <summary>
        /// Should notification have a light
        /// </summary>
        public bool Light = true;
    }
}
