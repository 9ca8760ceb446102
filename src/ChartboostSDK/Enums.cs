namespace ChartboostSDK
{
    /// <summary>
    /// These enums are used by specific GetInPlayStats methods to request milestone information.
    /// </summary>
    public enum CBLevelType
    {
        /// <summary>
        /// Used for games with very large game levels where users are more likely
        /// to be interested in seeing their highest level reached than their last level played.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        /// <summary>
        /// Used for games with an area system where users progress in or return to certain game
        /// areas but don't always progress sequentially to the highest level reached.
        /// </summary>
        CURRENT_AREA = 2,
        /// <summary>
        /// Used for games where users develop characters to achieve milestones.
        /// </summary>
        CHARACTER_LEVEL = 3,
        /// <summary>
        /// Used for games where users progress through sequential milestones that are not
        /// necessarily based at a level.
        /// </summary>
        OTHER_SEQUENTIAL = 4,
        /// <summary>
        /// Used for games where users are not necessarily progressing to a specific point
        /// in a sequence
        /// </summary>
        OTHER_NONSEQUENTIAL = 5
    };

    // called when a click action could not be completed
    public enum CBClickError
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    }

    public enum CBStatusBarBehavior
    {
        Ignore,
        RespectButtons,
        Respect
    }
}
