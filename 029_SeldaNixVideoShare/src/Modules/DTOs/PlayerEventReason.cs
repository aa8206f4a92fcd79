namespace SeldaNix.VideoShare.Modules.DTOs
{
    /// <summary>
    /// The action button which emitted an event passed to JS
    /// </summary>
    public enum PlayerEventReason
    {
        /// <summary>
        /// Numbers are explicit, so renaming or reordering keeps the values the script receives.
        /// </summary>
        PlayClicked = 0,
        CancelClicked = 1,
        ReplayClicked = 2,
        ResumeClicked = 3,
        PauseClicked = 4,
        StopSharingClicked = 5
    }
}
