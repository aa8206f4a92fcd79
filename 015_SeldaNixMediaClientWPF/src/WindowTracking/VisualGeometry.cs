using SeldaNix.Windows.Common;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    /// <summary>
    /// VisualGeometry
    ///     Common base for all visual elements
    /// </summary>
    internal abstract class VisualGeometry
    {
        #region Public Members

        /// <summary>
        /// Bound
        /// </summary>
        public RECT Bound { get; protected set; }

        /// <summary>
        /// IsVisible
        /// </summary>
        public bool IsVisible { get; protected set; }
        #endregion //  Public Members

        #region Public Methods

        /// <summary>
        /// IntesectsWith
        /// </summary>
        /// <param name="anotherElement">Another visual element</param>
        /// <param name="result">Intersection region</param>
        /// <returns>True whether it overlaps the another region</returns>
        public Intersection IntersectsWith(VisualGeometry anotherElement, out RECT result)
        {
            // Intersect rectangles
            if (RECT.Intersect(out result, this.Bound, anotherElement.Bound))
            {
                // Covered means the intersection equals this element's whole bound, so it lies
                // completely inside the other one.
                if (!result.Equals(this.Bound))
                {
                    return Intersection.Overlapped;
                }
                else
                {
                    return Intersection.Covered;
                }
            }

            return Intersection.None;
        }

        #endregion // Public Methods

        #region Virtual Methods

        /// <summary>
        /// CreateRegion
        ///     Create a region structure
        /// </summary>
        /// <returns>Returns the region</returns>
        public abstract HRGNWrapper CreateRegion();

        #endregion // Virtual Methods
    }
}
