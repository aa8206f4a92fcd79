/*
 * Describes one logo: optional raw image bytes, which Json.NET stores as a base64 string, plus
 * width, height, Url and Path, as held in BrandingData's four slots.
 */
namespace SeldaNix.Common.App.Branding
{
    public class LogoData
    {
        public byte[] Data
        {
            get;
            set;
        }

        public double Width
        {
            get;
            set;
        }

        public double Height
        {
            get;
            set;
        }

        public string Url
        {
            get;
            set;
        }

        public string Path
        {
            get;
            set;
        }
    }
}
