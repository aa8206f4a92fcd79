/*
 * Applies given or default branding, reporting success as a bool, and serves logo data as plain
 * objects.
 */
using SeldaNix.Common.App.Branding;

namespace SeldaNix.AppUI.Shell.Interfaces
{
    public interface IBrandingManager
    {
        bool ApplyBranding(BrandingData data);

        bool ApplyDefaultBranding();

        object GetSmallLogoBrandingData();

        object GetLargeLogoBrandingData();
    }
}
