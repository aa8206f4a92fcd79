using System.Collections.Generic;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The participants shown in a video layout (the meeting widget's visual participants).
    /// </summary>
    public class VisualLayoutParticipantCollection : List<VisualLayoutParticipant>
    {
    }
}
