/*
 * Read-only session state: whether a user is logged in and a meeting is active, the selected
 * Cluster and its URI, a log-streaming token, and feature names.
 */
using SeldaNix.ApplicationCore.DTOs;

using Cluster = SeldaNix.ApplicationCore.DTOs.Cluster;

namespace SeldaNix.ApplicationCore.Interfaces
{
    public interface IActiveSessionManager
    {
        bool IsUserLoggedIn { get; }

        ActiveUser ActiveUser { get; }

        bool IsActiveMeeting { get; }

        ActiveMeeting ActiveMeeting { get; }

        Cluster Cluster { get; }

        System.Uri ClusterUri { get; }

        string LogStreamingJWT { get; }

        string[] UserFeatures { get; }
    }
}
