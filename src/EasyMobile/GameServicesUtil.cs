namespace EasyMobile
{
    /// <summary>
    /// Defines conflict resolution strategies, which are used by a <c>SavedGameConflictResolver</c> delegate
    /// to tell EasyMobile's <see cref="GameServices"/> module how to resolve conflicts when saving
    /// to a Saved Game.
    /// </summary>
    public enum SavedGameConflictResolutionStrategy
    {
        /// <summary>
        /// Uses the base version as the resolved data.
        /// </summary>
        UseBase,

        /// <summary>
        /// Uses the remote version as the resolved data.
        /// </summary>
        UseRemote
    }

    /// <summary>
    /// Decides which version of a Saved Game is kept when the base and remote versions conflict.
    /// </summary>
    public delegate SavedGameConflictResolutionStrategy SavedGameConflictResolver(SavedGame baseVersion, byte[] baseVersionData, SavedGame remoteVersion, byte[] remoteVersionData);

    /// <summary>
    /// Defines the strategies that EasyMobile's <c>LoadGameSave</c> API uses to get saved game data from the store.
    /// </summary>
    public enum GPGSSavedGameDataSource
    {
        /// <summary>
        /// Loads data from either the cache or the network, whichever is available,
        /// giving preference to the cache.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Attempt to load the data only from the network.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
