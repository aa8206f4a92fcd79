using System;

namespace SeldaNix.AppUI.DTOs.Widget
{
    /// <summary>
    /// Widget placement target enumeration.
    /// </summary>
    [Serializable]
    public enum PlacementTarget
    {
        /// <summary>
        /// Unknown target.
        /// </summary>
        Unknown,

        /// <summary>
        /// Default target.
        /// </summary>
        Default,

        /// <summary>
        /// Entire desktop target.
        /// </summary>
        Desktop,

        /// <summary>
        /// Parent window target.
        /// </summary>
        Parent,

        /// <summary>
        /// Application target.
        /// </summary>
        Application
    }
}
