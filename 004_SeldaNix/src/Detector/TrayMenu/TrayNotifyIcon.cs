/*
 * Adds and removes the app's notification-area icon through the shell's Shell_NotifyIcon call,
 * naming it by the owning window handle plus a fixed id. AddIcon first removes any icon under that
 * pair, then picks a branded or default image. It registers the icon, tooltip and callback message
 * before switching the icon to version 4 behavior.
 */
using System;
using System.Drawing;
using SeldaNix.Common.App.Branding;
using SeldaNix.Detector.Properties;
using SeldaNix.Logging.Interfaces;
using static SeldaNix.Detector.TrayMenu.NotifyIconNativeMethods;
using Marshal = System.Runtime.InteropServices.Marshal;

namespace SeldaNix.Detector.TrayMenu
{
    public static class TrayNotifyIcon
    {
        private static ILogger logger = new Logging.LazyLogger(nameof(TrayNotifyIcon));
        /// <summary>
        /// Both methods must use the same id, as the shell names the icon by window and id
        /// together.
        /// </summary>
        private const Int32 IconId = 1;

        ///<summary>
        ///Shows Tray Icon
        ///</summary>
        public static void AddIcon(IntPtr hwnd)
        {
            // Clearing first means a repeat call doesn't leave a second icon registered under the
            // same window and id.
            DeleteIcon(hwnd);

            var brandingData = BrandingLoader.LoadBrandingData();

            NOTIFYICONDATA tIconData = new NOTIFYICONDATA();
            tIconData.cbSize = Marshal.SizeOf(tIconData);
            tIconData.hWnd = hwnd;
            tIconData.uID = IconId;
            // Message the shell sends to hwnd for icon events; the window's handler must listen
            // for this same value.
            tIconData.uCallbackMessage = 0x8000;

            logger.Info($"Should apply case for extended branding {brandingData.IsExtendedBranding}");
            // The branded icon is used only when extended branding is on and logo bytes exist, and
            // the default image in every other case.
            if(brandingData.IsExtendedBranding && brandingData.IconLogo?.Data != null)
            {
                    logger.Info("Will apply extended branding icon");

                    using(var ds = new System.IO.MemoryStream(brandingData.IconLogo.Data))
                    {
                        var image = new Bitmap(ds);
                        tIconData.hIcon = image.GetHicon();
                    }
            }
            else
            {
                logger.Info($"Will apply default seldanix logo");
                tIconData.hIcon = Images.img_bj_logo.GetHicon();
            }

            logger.Info("Tray icon applied");
            tIconData.szTip = "SeldaNix";
            tIconData.uFlags = NotifyFlags.Message | NotifyFlags.Icon | NotifyFlags.Tip | NotifyFlags.ShowTip;
            //create tray icon
            NotifyIconNativeMethods.Shell_NotifyIcon(NotifyIconNativeMethods.NotifyCommand.NIM_ADD, ref tIconData);
            //set version
            tIconData.uVersion = NotifyIconNativeMethods.NOTIFYICON_VERSION_4;
            // The version is set in a separate call, after NIM_ADD has created the icon.
            NotifyIconNativeMethods.Shell_NotifyIcon(NotifyIconNativeMethods.NotifyCommand.NIM_SETVERSION, ref tIconData);
        }

        public static void DeleteIcon(IntPtr hwnd)
        {
            // Only size, window and id are needed to name the icon to delete.
            NOTIFYICONDATA tIconData = new NOTIFYICONDATA();
            tIconData.cbSize = Marshal.SizeOf(tIconData);
            tIconData.uID = IconId;
            tIconData.hWnd = hwnd;
            NotifyIconNativeMethods.Shell_NotifyIcon(NotifyIconNativeMethods.NotifyCommand.NIM_DELETE, ref tIconData);
        }
    }
}
