/*
 * Holds the branding settings that BrandingLoader reads from and writes to JSON: an
 * extended-branding flag, four logo slots and a company name. The constructor gives every logo
 * slot an empty LogoData, so slots left out of the JSON still have a LogoData whose Url can be
 * read.
 */
namespace SeldaNix.Common.App.Branding
{
    public class BrandingData
    {
        public BrandingData()
        {
            this.TitleLogo = new LogoData();
            this.EnterpriseLogoSmall = new LogoData();
            this.EnterpriseLogoLarge = new LogoData();
            this.IconLogo = new LogoData();
        }

        public bool IsExtendedBranding
        {
            get;
            set;
        }

        public LogoData EnterpriseLogoLarge
        {
            get;
            set;
        }

        public LogoData EnterpriseLogoSmall
        {
            get;
            set;
        }

        public LogoData TitleLogo
        {
            get;
            set;
        }

        public LogoData IconLogo
        {
            get;
            set;
        }

        public string CompanyName
        {
            get;
            set;
        }

        #region Overrides

        public override string ToString ()
        {
            // Each entry starts with a newline, so the text begins with a line break, and each
            // logo shows only its Url.
            return string.Format ("\n{0}: {1}", nameof(this.IsExtendedBranding), this.IsExtendedBranding)
                + "\nEnterpriseLogoLarge: " + this.EnterpriseLogoLarge.Url
                + "\nEnterpriseLogoSmall: " + this.EnterpriseLogoSmall.Url
                + "\nTitleLogo: " + this.TitleLogo.Url
                + "\nIconLogo: " + this.IconLogo.Url
                ;
        }

        #endregion
    }
}
