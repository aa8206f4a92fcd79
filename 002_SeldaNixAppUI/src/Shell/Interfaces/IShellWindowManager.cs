/*
 * Shell window control surface: exposes the BlueWindow and branding manager, toggles title bar
 * text, overlay and secure icon, and hands out command proxies.
 */
using SeldaNix.AppUI.Commands;
using SeldaNix.Common.UI.Controls;

namespace SeldaNix.AppUI.Shell.Interfaces
{
    public interface IShellWindowManager
    {
        BlueWindow  BlueWindow    { get; }
        IBrandingManager BrandingManager  { get; }

        bool        ShowSecureIcon        { get; set; }

        void SetBackgroundByType(string type);

        void ShowTitleBarText(bool show);

        void SetTitleOverlayVisibility(bool visible);

        /// <summary>
        /// Sets the overlay content and its visibility in one call.
        /// </summary>
        void SetTitleOverlayContent(object content, bool visible);

        IReportAnIssueCommandProxy ReportAnIssueCommand { get; }

        IWhatIsNewCommandProxy WhatIsNewCommand { get; }

        IOpenAccountProfileCommandProxy OpenAccountProfileCommand { get; }
    }
}
