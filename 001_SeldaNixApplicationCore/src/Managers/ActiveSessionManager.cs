/*
 * Holds the state of the current session: whether a user is logged in and who, whether a meeting
 * is active and its details, the cluster and its address, a log-streaming token and the user's
 * feature list.
 */
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using System;

namespace SeldaNix.ApplicationCore.Managers
{
    public sealed class ActiveSessionManager : IActiveSessionManager
    {
        public bool IsUserLoggedIn { get; internal set; }

        public ActiveUser ActiveUser { get; internal set; }

        public bool IsActiveMeeting { get; internal set; }

        public ActiveMeeting ActiveMeeting { get; internal set; }

        public Cluster Cluster { get; private set; }

        public Uri ClusterUri { get; internal set; }

        public string LogStreamingJWT { get; internal set; }

        public string[] UserFeatures { get; internal set; }

        /// <summary>
        /// The user and meeting objects and the feature list start non-null (features as an empty
        /// array), so readers can use them before any login fills them in.
        /// </summary>
        public ActiveSessionManager()
        {
            this.ActiveMeeting = new ActiveMeeting();
            this.ActiveUser = new ActiveUser();
            this.UserFeatures = Array.Empty<string>();
        }

        /// <summary>
        /// Maps a cluster name to the enum without regard to case, so "eu-staging" becomes
        /// EuStaging, and any unrecognised name becomes Unspecified. The argument must not be null,
        /// because ToUpperInvariant is called on it.
        /// </summary>
        internal void SetCluster(string cluster)
        {
            if (cluster.ToUpperInvariant() == "PRODUCTION")
            {
                this.Cluster = Cluster.Production;
            }
            else if (cluster.ToUpperInvariant() == "STAGING")
            {
                this.Cluster = Cluster.Staging;
            }
            else if (cluster.ToUpperInvariant() == "LOCAL")
            {
                this.Cluster = Cluster.Local;
            }
            else if (cluster.ToUpperInvariant() == "CUSTOM")
            {
                this.Cluster = Cluster.Custom;
            }
            else if (cluster.ToUpperInvariant() == "EU-STAGING")
            {
                this.Cluster = Cluster.EuStaging;
            }
            else
            {
                this.Cluster = Cluster.Unspecified;
            }
        }
    }
}
