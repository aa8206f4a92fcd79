/*
 * Applies enterprise branding (title, taskbar and splash images plus the icon used by the
 * uninstall entry and shortcuts) to the shell window and keeps it across restarts through
 * BrandingLoader. When the window loads, saved branding is re-applied without any download, or
 * default branding is applied if no branding file exists. ApplyBranding downloads each logo from
 * its URL; extended branding downloads four logos in parallel, reads their pixel sizes, writes the
 * icon to disk and saves the data before touching the window. Every window-image change runs
 * through the dispatcher facade. The brandingData field holds the current branding, which the two
 * logo getters return as base64 with width and height.
 */
using SeldaNix.AppUI.Shell.Interfaces;
using SeldaNix.Common.App.Branding;
using SeldaNix.Common.App.Config;
using SeldaNix.Common.UI.Controls;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ApplicationCore.Utilities;
using SeldaNix.Updater.Utilities;
using SeldaNix.Windows.Common.Utilities;

using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Net;
using System.Threading.Tasks;

namespace SeldaNix.AppUI.Shell
{
    /// <summary>
    /// Bound to one window for its lifetime; the window reference never changes after construction.
    /// </summary>
    public class BrandingManager : IBrandingManager
    {
        #region Private fields
        private readonly ILogger logger;

        private Window Window { get; }
        /// <summary>
        /// Null when the window is not a BlueWindow; the Set* wrappers then hit a
        /// NullReferenceException, which they catch and log.
        /// </summary>
        private BlueWindow BlueWindow => Window as BlueWindow;

        /// <summary>
        /// Current branding, read by GetSmallLogoBrandingData and GetLargeLogoBrandingData; set to
        /// null by default branding and by a failed save on the extended path.
        /// </summary>
        private BrandingData brandingData;
        /// <summary>
        /// Built from the window's own Dispatcher and used for every title, taskbar and splash
        /// update.
        /// </summary>
        private DispatcherFacade dispatcherFacade;
        #endregion


        #region Constructor
        public BrandingManager(Window window)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            dispatcherFacade = new DispatcherFacade(window.Dispatcher);

            this.Window = window;
            // Stored branding is applied from the Loaded handler, so construction itself changes
            // nothing on screen.
            this.Window.Loaded += Window_Loaded;

            logger = new LazyLogger<BrandingManager>();
        }
        #endregion

        #region Window events
        /// <summary>
        /// Chooses between re-applying the saved file as it is, with no download or save, and
        /// falling back to defaults.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (BrandingLoader.IsBrandingFileExists())
            {
                brandingData = BrandingLoader.LoadBrandingData();
                logger.Info($"Applying stored branding data: {brandingData}");

                ApplyBrandingLocally(brandingData);
            }
            else
            {
                logger.Info(string.Format("Applying default branding"));
                // The default path also clears the branding folder and points the uninstall-entry
                // and shortcut icons back to the application path.
                ApplyDefaultBranding();
            }
        }
        #endregion

        #region Public methods
        public bool ApplyBranding(BrandingData data)
        {
            // The data becomes current before any download; only a failed save on the extended
            // path resets it to null.
            brandingData = data ?? throw new ArgumentNullException(nameof(data));
            logger.Info($"Applying branding data: {brandingData}");

            if (data.IsExtendedBranding)
            {
                return ApplyExtendedBranding(data);
            }
            return ApplyCustomBranding(data);
        }

        private bool ApplyCustomBranding(BrandingData data)
        {
            try
            {
                // Downloaded synchronously on the caller's thread; a blank URL or a failed
                // download leaves Data null, which is only logged.
                data.TitleLogo.Data = GetByteArrayFromUrl(data.TitleLogo.Url);
                if (data.TitleLogo.Data == null)
                {
                    logger.Warn("Custom Branding: Icon is not available. Ignore it.");
                }

                // The data must be saved before the window changes; if the save fails, the method
                // returns false and the window stays as it was.
                if (!BrandingLoader.SaveBrandingData(data))
                {
                    logger.Error("Failed to set custom branding - Unable to save branding data");
                    return false;
                }

                // Custom branding changes only the title logo and clears the splash screen; the
                // uninstall-entry and shortcut icons are not touched.
                ApplyEnterpriseLogoChanges(data);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set custom branding - {ex}");
                return false;
            }

            return true;
        }

        private bool ApplyExtendedBranding(BrandingData data)
        {
            try
            {
                // The four downloads run on the thread pool at the same time, and each task writes
                // only to its own LogoData. An exception inside any task, such as a null LogoData,
                // surfaces from WaitAll as an AggregateException and reaches the catch below.
                var loadEnterpriseLogoLargeTask = Task.Run(()=>{
                    GetImageLogoSizeFromLogoData(data.EnterpriseLogoLarge);
                });
                var loadEnterpriseLogoSmallTask = Task.Run(()=>{
                    GetImageLogoSizeFromLogoData(data.EnterpriseLogoSmall);
                });
                var loadEnterpriseIconLogoTask = Task.Run(()=>{
                    GetImageLogoSizeFromLogoData(data.IconLogo);
                });
                var loadEnterpriseTitleLogoTask = Task.Run(()=>{
                    GetImageLogoSizeFromLogoData(data.TitleLogo);
                });

                Task.WaitAll(loadEnterpriseLogoLargeTask,
                             loadEnterpriseLogoSmallTask,
                             loadEnterpriseIconLogoTask,
                             loadEnterpriseTitleLogoTask);

                // Missing logos are tolerated. Each one is logged, and the window receives a null
                // image for it.
                if (data.EnterpriseLogoLarge.Data == null)
                {
                    logger.Warn("Extended Branding: Large logo is not available. Ignore it.");
                }

                if (data.EnterpriseLogoSmall.Data == null)
                {
                    logger.Warn("Extended Branding: Small logo is not available. Ignore it.");
                }

                if (data.IconLogo.Data == null)
                {
                    logger.Warn("Extended Branding: Icon is not available. Ignore it.");
                }

                if (data.TitleLogo.Data == null)
                {
                    logger.Warn("Extended Branding: Title icon is not available. Ignore it.");
                }

                // The icon is written to a fixed file name, so each extended branding overwrites
                // the previous file. Path is set before SaveBrandingData so that the saved file
                // records it for the next start.
                if (data.IconLogo.Data != null)
                {
                    Directory.CreateDirectory(BrandingLoader.BrandingDirectory);

                    data.IconLogo.Path = Path.Combine(BrandingLoader.BrandingDirectory, "enterpriseIcon.ico");
                    File.WriteAllBytes(data.IconLogo.Path, data.IconLogo.Data);
                }

                if (!BrandingLoader.SaveBrandingData(data))
                {
                    logger.Error("Failed to set extended branding - Unable to save branding data");
                    brandingData = null;
                    return false;
                }

                ApplyExtendedBrandingLogoChanges(data);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set extended branding - {ex}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Downloads the logo and decodes it once to learn its size. Width, Height and Data are set
        /// only when decoding succeeds. If the download fails, the logo is left untouched.
        /// </summary>
        private void GetImageLogoSizeFromLogoData(LogoData logo)
        {
            var imageBytes = GetByteArrayFromUrl(logo.Url);
            if (imageBytes == null)
            {
                return;
            }

            try
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(imageBytes);
                // EndInit throws on bytes that are not a supported image; the catch below then
                // leaves the logo without Data.
                image.EndInit();

                logo.Width = image.Width;
                logo.Height = image.Height;
                logo.Data = imageBytes;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to create in memory bitmap image from bytes array because of exception: ${ex}");
            }
        }

        /// <summary>
        /// Used both for new branding and for branding reloaded at start-up. Icons change only when
        /// the saved .ico path still exists on disk; otherwise the images are applied and the icons
        /// are left alone.
        /// </summary>
        private void ApplyExtendedBrandingLogoChanges(BrandingData data)
        {
            ApplyExtendedEnterpriseLogoChanges(data);

            if (data.IconLogo == null
                ||string.IsNullOrWhiteSpace(data.IconLogo.Path)
                || !File.Exists(data.IconLogo.Path))
            {
                logger.Warn("Could not change icons because icon data is not available");
                return;
            }

            InstallUpdateUtilities.UpdateArpIcon(data.IconLogo.Path);
            InstallUpdateUtilities.UpdateShortcuts(data.IconLogo.Path);
        }

        /// <summary>
        /// Deletes the stored branding, resets the window with an empty BrandingData, and restores
        /// the icons. Any exception is logged and reported as false.
        /// </summary>
        public bool ApplyDefaultBranding()
        {
            try
            {
                BrandingLoader.ClearFolder();
                brandingData = null;
                logger.Info("Branding data deleted");

                ApplyEnterpriseLogoChanges(new BrandingData());

                RestoreIcons();
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to set default branding - {ex}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null unless the current branding is extended and the small logo was decoded.
        /// Otherwise returns an anonymous object whose Sender holds the base64 bytes, for example a
        /// 300-byte image becomes a 400-character string, along with the decoded width and height.
        /// </summary>
        public object GetSmallLogoBrandingData()
        {
            if (brandingData != null && brandingData.IsExtendedBranding && brandingData.EnterpriseLogoSmall.Data != null)
            {
                var bytesArray = Convert.ToBase64String(brandingData.EnterpriseLogoSmall.Data);
                var imageWidth = brandingData.EnterpriseLogoSmall.Width;
                var imageHeight = brandingData.EnterpriseLogoSmall.Height;

                return new
                {
                    Sender = bytesArray,
                    Width = imageWidth,
                    Height = imageHeight
                };
            }
            return null;
        }

        /// <summary>
        /// Same shape and conditions as the small-logo getter, but for the large logo.
        /// </summary>
        public object GetLargeLogoBrandingData()
        {
            if (brandingData != null && brandingData.IsExtendedBranding && brandingData.EnterpriseLogoLarge.Data != null)
            {
                var bytesArray = Convert.ToBase64String(brandingData.EnterpriseLogoLarge.Data);
                var imageWidth = brandingData.EnterpriseLogoLarge.Width;
                var imageHeight = brandingData.EnterpriseLogoLarge.Height;

                return new
                {
                    Sender = bytesArray,
                    Width = imageWidth,
                    Height = imageHeight
                };
            }
            return null;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Errors are logged and swallowed because this runs inside the Loaded event handler.
        /// </summary>
        private void ApplyBrandingLocally(BrandingData branding)
        {
            try
            {
                if (branding.IsExtendedBranding)
                {
                    ApplyExtendedBrandingLogoChanges(branding);
                }
                else
                {
                    ApplyEnterpriseLogoChanges(branding);

                    // Restore icons to default for ARP entry and shortcuts if default branding is applied
                    RestoreIcons();
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to apply branding - {ex}");
            }
        }

        /// <summary>
        /// Points the uninstall entry and shortcuts back to the application's own executable path.
        /// </summary>
        private static void RestoreIcons()
        {
            InstallUpdateUtilities.UpdateArpIcon(ApplicationConstants.AppPath);
            InstallUpdateUtilities.UpdateShortcuts(ApplicationConstants.AppPath);
        }

        /// <summary>
        /// Returns null for a blank URL or any failure. Downloads go through the system proxy using
        /// the current user's default network credentials.
        /// </summary>
        private byte[] GetByteArrayFromUrl(string url)
        {
            byte[] dataBytes = null;
            if (string.IsNullOrWhiteSpace(url))
            {
                return dataBytes;
            }

            try
            {
                using (var client = new WebClient())
                {
                    client.Proxy = WebRequest.GetSystemWebProxy();
                    client.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                    dataBytes = client.DownloadData(url);
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to download branding data - {ex}");
            }
            return dataBytes;
        }

        /// <summary>
        /// Sets the title logo and clears the splash screen by passing null, on the window's
        /// dispatcher.
        /// </summary>
        private void ApplyEnterpriseLogoChanges(BrandingData branding)
        {
            if (Window == null)
            {
                throw new InvalidOperationException("No Window");
            }

            dispatcherFacade.Run(() => 
            {
                SetWindowTitleLogo(branding.TitleLogo.Data);
                SetSplashScreen(null);
            });
        }

        /// <summary>
        /// Sets the title logo, uses the icon as the taskbar logo and the large logo as the splash
        /// screen, on the window's dispatcher.
        /// </summary>
        private void ApplyExtendedEnterpriseLogoChanges(BrandingData branding)
        {
            if (Window == null)
            {
                throw new InvalidOperationException("No Window");
            }

            dispatcherFacade.Run(() =>
            {
                SetWindowTitleLogo(branding.TitleLogo.Data);
                SetTaskbarLogo(branding.IconLogo.Data);
                SetSplashScreen(branding.EnterpriseLogoLarge.Data);
            });
        }

        /// <summary>
        /// Each setter catches its own exception, so a failure in one does not stop the others
        /// queued in the same dispatcher call.
        /// </summary>
        private void SetWindowTitleLogo(byte[] logo)
        {
            try
            {
                BlueWindow.SetTitleLogo(logo);
            }
            catch (Exception ex)
            {
                logger.Error($"Exception during setting title logo: {ex}");
            }
        }

        private void SetTaskbarLogo(byte[] logo)
        {
            try
            {
                BlueWindow.SetTaskbarLogo(logo);
            }
            catch (Exception ex)
            {
                logger.Error($"Exception during setting taskbar logo: {ex}");
            }
        }
        
        private void SetSplashScreen(byte[] logo)
        {
            try
            {
                BlueWindow.SetSplashScreen(logo);
            }
            catch (Exception ex)
            {
                logger.Error($"Exception during setting splashscreen: {ex}");
            }
        }
        #endregion
    }
}
