/*
 * Represents the whole desktop as a rectangle named "Desktop", with bounds taken from
 * Screen.Bounds each time it is computed.
 */
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.WindowTracking.DTOs
{
    public class DesktopRect : NamedRect
    {
        protected override string ComputeName()
        {
            return "Desktop";
        }
        protected override RECT ComputeRect()
        {
            return Screen.Bounds;
        }
        protected override NamedRect Clone()
        {
            return new DesktopRect();
        }
    }
}
