/*
 * Converts rectangles between the DTO GeometryRect and the utility RECT by copying Left, Top,
 * Right and Bottom unchanged, either one at a time or as a sequence.
 */
using System.Collections.Generic;

using CoreRECT      = SeldaNix.MediaClient.Utilities.RECT;
using GeometryRect  = SeldaNix.MediaClient.DTOs.GeometryRect;

namespace SeldaNix.MediaFacade.Extensions
{
    public static class GeometryRectExtensions
    {
        public static CoreRECT ToRECT(this GeometryRect value)
        {
            // A null DTO yields the RECT type's default value instead of throwing.
            if (value == null) return default;

            return new CoreRECT(value.Left, value.Top, value.Right, value.Bottom);
        }

        public static GeometryRect ToGeometryRect(this CoreRECT value)
        {
            return new GeometryRect(value.Left, value.Top, value.Right, value.Bottom);
        }

        public static IEnumerable<GeometryRect> ToGeometryRect(this IEnumerable<CoreRECT> listOfRECTs)
        {
            // A null sequence gives null, not an empty list. Otherwise the result is built eagerly
            // in input order.
            if (listOfRECTs == null) return null;

            List<GeometryRect> geometryRects = new List<GeometryRect>();
            foreach (var item in listOfRECTs)
            {
                GeometryRect geometryRect = ToGeometryRect(item);
                geometryRects.Add(geometryRect);
            }

            return geometryRects;
        }
    }
}
