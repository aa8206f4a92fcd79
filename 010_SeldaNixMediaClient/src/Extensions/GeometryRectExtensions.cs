namespace SeldaNix.MediaClient.Extensions
{
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Utilities;

    /// <summary>
    /// GeometryRect extension implementations.
    /// </summary>
    public static class GeometryRectExtensions
    {
        /// <summary>
        /// Converts GeometryRect to native RECT structure.
        /// </summary>
        /// <param name="value"> GeometryRect value. </param>
        /// <returns> RECT value. </returns>
        public static RECT ToRECT(this GeometryRect value)
        {
            // A null rectangle maps to an all-zero RECT instead of throwing, so callers cannot
            // tell it apart from a real empty rectangle.
            if (value == null)
            {
                return default(RECT);
            }

            // Coordinates are passed as edges (left, top, right, bottom), not as origin plus width
            // and height.
            return new RECT(
                value.Left, 
                value.Top, 
                value.Right, 
                value.Bottom);
        }

        /// <summary>
        /// Converts native RECT structure to GeometryRect.
        /// </summary>
        /// <param name="value"> RECT value. </param>
        /// <returns> GeometryRect value. </returns>
        public static GeometryRect ToGeometryRect(this RECT value)
        {
            // RECT is a struct, so there is no null case; the edges map one to one.
            return new GeometryRect(value.Left, value.Top, value.Right, value.Bottom);
        }
    }
}
