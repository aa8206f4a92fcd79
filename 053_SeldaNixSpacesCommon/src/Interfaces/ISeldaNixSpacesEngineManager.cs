/*
 * Declares how callers host the Spaces engine inside a WPF Border. Callers load, reload, unload,
 * destroy or deliberately crash it, and push user info, preferences, the active tab and media
 * device state as JSON objects or flags. They receive engine notifications through events that
 * deliver their payload as a JObject.
 */
using System;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using SeldaNix.Spaces.Common.Events;

namespace SeldaNix.Spaces.Common.Interfaces
{
    /// <summary>
    /// This class is the interface for all classes that manage the Spaces engine.
    /// </summary>
    public interface ISeldaNixSpacesEngineManager
    {
        event EventHandler<SpacesEventArgs> MicrophoneEnabledEvent;
        event EventHandler<SpacesEventArgs> CameraEnabledEvent;
        event EventHandler<SpacesEventArgs> PreferencesPressedEvent;
        event EventHandler<SpacesEventArgs> MessagePlusEvent;
        event EventHandler<SpacesEventArgs> AnalyticsEvent;
        event EventHandler<SpacesEventArgs> TabActivatedEvent;
        event EventHandler<SpacesEventArgs> SpacesPreferenceChangedEvent;
        event EventHandler<SpacesEventArgs> EngineCrashedEvent;

        Border SpacesParent { get; }
        bool IsPersistentMode { get; }

        /// <summary>
        /// Returns a Border, the same control type that SpacesParent exposes.
        /// </summary>
        Border LoadEngine();

        void UnloadEngine();

        /// <summary>
        /// Callers that omit the argument request that cached data be cleared.
        /// </summary>
        void ReloadEngine(bool clearCachedData = true);

        void DestroyEngine();

        void CrashEngine(float delaySecs);

        void SetUserInfo(JObject value);

        void SetUserPreferences(JObject value);

        void SetActiveTab(string tabName);

        void SetMediaDevicesInUse(JObject value);

        void SetMicrophoneEnabled(bool enableMicrophone);

        void SetCameraEnabled(bool enableCamera);

        void SetSpacesActive(bool shouldBeActive);
    }
}
