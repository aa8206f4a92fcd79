using System;
using System.Collections.Generic;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The statistics types a <see cref="MediaSessionStatsFilter"/> asks the engine for; it travels
    /// to the engine as the comma-separated list of their names (the filter's Filter text).
    /// </summary>
    [Serializable]
    public sealed class MediaSessionStatsTypesFilterCollection : HashSet<MediaSessionStatsTypes>
    {
        public override string ToString()
        {
            return string.Join(",", this);
        }
    }
}
