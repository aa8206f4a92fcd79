/*
 * Collects an application's id, path and version for ApplicationDetails; the setters return the
 * builder so calls chain, and Build hands out details.DeepCopy() rather than the builder's own
 * instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.ApplicationCore.Utilities
{
    /// <summary>
    /// Builds <see cref="ApplicationDetails"/>; the directory, file name, application name and file
    /// version follow from the path.
    /// </summary>
    public sealed class ApplicationDetailsBuilder
    {
        private readonly ApplicationDetails details = new ApplicationDetails();

        public ApplicationDetailsBuilder SetAppId(int appId)
        {
            details.AppId = appId;
            return this;
        }

        public ApplicationDetailsBuilder SetAppPath(string appPath)
        {
            // A null or empty path empties the derived fields; "C:\Tools\app.exe" gives directory
            // "C:\Tools", file name "app.exe" and name "app".
            details.AppPath = appPath ?? string.Empty;
            details.AppDirectory = string.IsNullOrEmpty(appPath) ? string.Empty : Path.GetDirectoryName(appPath);
            details.AppFileName = string.IsNullOrEmpty(appPath) ? string.Empty : Path.GetFileName(appPath);
            details.AppName = string.IsNullOrEmpty(appPath) ? string.Empty : Path.GetFileNameWithoutExtension(appPath);
            // File.Exists is false for a null path or a missing file, and the version is then left
            // null.
            details.AppFileVersion = File.Exists(appPath) ? FileVersionInfo.GetVersionInfo(appPath) : null;
            return this;
        }

        public ApplicationDetailsBuilder SetAppVersion(Version appVersion)
        {
            details.AppVersion = appVersion;
            return this;
        }

        public ApplicationDetails Build()
        {
            return details.DeepCopy();
        }
    }
}
