namespace EasyMobile
{
    /// <summary>
    /// Defines the scale mode of the video player, which determines how the video's content will be
    /// resized and scaled to fit the player's bound.
    /// </summary>
    public enum ClipPlayerScaleMode
    {
        /// <summary>
        /// The video's content will not be resized nor scaled.
        /// </summary>
        None,

        /// <summary>
        /// The width of the player will be applied to the video and the height will be
        /// automatically determined to preserve the original aspect ratio of the video.
        /// </summary>
        AutoHeight,

        /// <summary>
        /// The height of the player will be applied to the video and the width will be
        /// automatically determined to preserve the original aspect ratio of the video.
        /// </summary>
        AutoWidth
    }

    /// <summary>
    /// Defines a universal interface for common video player functionalities, independent to the
    /// underlying platforms.
    /// </summary>
    public interface IClipPlayer
    {
        /// <summary>
        /// Gets or sets the scale mode of this player.
        /// </summary>
        /// <value>The scale mode.</value>
        ClipPlayerScaleMode ScaleMode { get; set; }

        /// <summary>
        /// Plays the specified animated clip.
        /// </summary>
        /// <param name="clip">The animated clip to be played.</param>
        /// <param name="startDelay">Delay time (in seconds) before the clip is played.</param>
        /// <param name="loop">If set to <c>true</c>, the clip will be played repeatedly until stopped.</param>
        void Play(AnimatedClip clip, float startDelay = 0, bool loop = true);

        /// <summary>
        /// Pauses this player.
        /// </summary>
        void Pause();

        /// <summary>
        /// Resumes this player.
        /// </summary>
        void Resume();

        /// <summary>
        /// Stops this player.
        /// </summary>
        void Stop();
    }
}
