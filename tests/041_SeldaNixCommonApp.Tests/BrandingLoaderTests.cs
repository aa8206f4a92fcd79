/*
 * Checks that BrandingLoader reads branding JSON from its branding file, falls back to defaults
 * when the file is missing or broken, and that ClearFolder removes the folder. The DataHome class
 * fixture points XDG_DATA_HOME at a temp folder before any test runs and restores it afterwards.
 * Each test's Dispose clears the branding folder, so no branding file carries over between tests.
 */
using System;
using System.IO;
using SeldaNix.Common.App.Branding;
using SeldaNix.Common.App.Config;
using Xunit;

namespace SeldaNix.Common.App.Tests
{
    public class BrandingLoaderTests : IClassFixture<BrandingLoaderTests.DataHome>, IDisposable
    {
        /// <summary>
        /// Mono takes the local application data folder from XDG_DATA_HOME, and ApplicationConstants
        /// keeps the first BaseDataPath it works out: keep it out of the user's own folders.
        /// </summary>
        public class DataHome : IDisposable
        {
            private readonly string path = Path.Combine(Path.GetTempPath(), "branding-" + Guid.NewGuid().ToString("N"));
            /// <summary>
            /// The previous value is kept so that Dispose can put it back, including when it was
            /// unset.
            /// </summary>
            private readonly string old = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

            public DataHome()
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", path);
                // BaseDataPath is fixed by the first read, so this both triggers that read and
                // checks that it lands under the temp path.
                Assert.StartsWith(path, ApplicationConstants.BaseDataPath);
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", old);
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// Taking the fixture as a parameter is what makes xUnit create DataHome before the tests.
        /// The body is empty.
        /// </summary>
        public BrandingLoaderTests(DataHome dataHome)
        {
        }

        public void Dispose()
        {
            BrandingLoader.ClearFolder();
        }

        [Fact]
        public void BrandingDataIsReadFromTheBrandingFile()
        {
            Directory.CreateDirectory(BrandingLoader.BrandingDirectory);
            // The JSON uses single quotes, which the parser accepts. IconLogo is left out to test
            // the fallback below.
            File.WriteAllText(BrandingLoader.BrandingFullPath,
                "{ 'IsExtendedBranding': true, 'CompanyName': 'Acme'," +
                "  'TitleLogo': { 'Url': 'https://logo.invalid/title.png', 'Width': 120, 'Data': 'AQID' } }");

            BrandingData branding = BrandingLoader.LoadBrandingData();

            Assert.True(branding.IsExtendedBranding);
            Assert.Equal("Acme", branding.CompanyName);
            Assert.Equal("https://logo.invalid/title.png", branding.TitleLogo.Url);
            Assert.Equal(120, branding.TitleLogo.Width);
            Assert.Equal(new byte[] { 1, 2, 3 }, branding.TitleLogo.Data);
            // IconLogo is missing from the file but still comes back as a non-null object.
            Assert.NotNull(branding.IconLogo);
        }

        [Fact]
        public void MissingOrBrokenBrandingFileGivesDefaultsAndClearFolderRemovesIt()
        {
            // No branding file exists yet, so defaults come back.
            Assert.False(BrandingLoader.LoadBrandingData().IsExtendedBranding);

            Directory.CreateDirectory(BrandingLoader.BrandingDirectory);
            File.WriteAllText(BrandingLoader.BrandingFullPath, "{ not json");
            BrandingData branding = BrandingLoader.LoadBrandingData();
            Assert.False(branding.IsExtendedBranding);
            // Even for unreadable JSON, TitleLogo is an object whose Url is null rather than a
            // null TitleLogo.
            Assert.Null(branding.TitleLogo.Url);

            // ClearFolder returns true when it has removed the folder.
            Assert.True(BrandingLoader.ClearFolder());
            Assert.False(Directory.Exists(BrandingLoader.BrandingDirectory));
        }
    }
}
