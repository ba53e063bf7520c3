namespace EasyMobile
{
    /// <summary>
    /// Wrapper for params to upload a GIF to Giphy.
    /// </summary>
    public struct GiphyUploadParams
    {
        /// <summary>
        /// Path to the GIF image on local device.
        /// </summary>
        public string localImagePath;

        /// <summary>
        /// Url of the source GIF.
        /// </summary>
        public string sourceImageUrl;

        /// <summary>
        /// Comma separated tags to associate with the GIF.
        /// </summary>
        public string tags;

        /// <summary>
        /// Source URL of the GIF to attach as metadata. 
        /// </summary>
        public string sourcePostUrl;

        /// <summary>
        /// Whether the GIF should be hidden from users.
        /// </summary>
        public bool isHidden;
    }
}
