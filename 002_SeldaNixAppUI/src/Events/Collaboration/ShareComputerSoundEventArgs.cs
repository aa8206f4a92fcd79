using System;

namespace SeldaNix.AppUI.Events.Collaboration
{
    /// <summary>
    /// Whether the computer's sound is (or can be) shared with the content.
    /// </summary>
    public class ShareComputerSoundEventArgs : EventArgs
    {
        public ShareComputerSoundEventArgs(bool shareComputerSound)
        {
            ShareComputerSound = shareComputerSound;
        }

        public bool ShareComputerSound { get; }
    }
}
