/*
 * Owns the Spaces engine for the host window: one session adapter, a WPF Border returned to the
 * host, and an EvrEngineHome control placed inside it. LoadEngine must run first, since setting
 * methods call the adapter without null checks and SetSpacesActive fills the Border. Each setting
 * call ends in EnsureSpacesAttached, which binds control to adapter once every required setting is
 * applied and then applies the active or background state. Engine messages reach handlers through
 * adapterEventFuncs and are re-raised as C# events; crashes are raised after a short cancellable
 * delay.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Controls;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Spaces.Common.Events;
using SeldaNix.Spaces.Common.Interfaces;
using SeldaNix.Spaces.Net.Adapter;
using EvrEngine.WPF.Controls;
using EvrEngine.WPF.Core;
using EvrEngine.WPF.DTOs.EngineSettings;
using Newtonsoft.Json.Linq;
using static EvrEngine.WPF.Core.EvrEngineAdapterTypes;

// SeldaNixSpacesEngineManager represents the CS-object of spaces that includes its adpater(which comminicates with webapp)
// and its view (which is the Native view object present inside the windows application)

// Adapter : Adpaters are responsible for setting adapter events and subscribing to them from RN engine, transforming and
//           sending data to RN to be consummed by EvrEngine based on requests received from C# layer
namespace SeldaNix.Spaces.Net.Managers
{
    /// <summary>
    /// Its state is spread over the adapter, Border, control and spacesActive fields, which the
    /// load, reload and destroy methods create and clear together.
    /// </summary>
    public class SeldaNixSpacesEngineManager : ISeldaNixSpacesEngineManager
    {
        /// <summary>
        /// Milliseconds passed to Task.Delay before EngineCrashedEvent is raised; a reload or
        /// destroy within that window cancels the event.
        /// </summary>
        private const int EngineCrashRestartDelayMS = 15;

        public event EventHandler<SpacesEventArgs> MicrophoneEnabledEvent;
        public event EventHandler<SpacesEventArgs> CameraEnabledEvent;
        public event EventHandler<SpacesEventArgs> PreferencesPressedEvent;
        public event EventHandler<SpacesEventArgs> MessagePlusEvent;
        public event EventHandler<SpacesEventArgs> AnalyticsEvent;
        public event EventHandler<SpacesEventArgs> TabActivatedEvent;
        public event EventHandler<SpacesEventArgs> SpacesPreferenceChangedEvent;
        public event EventHandler<SpacesEventArgs> EngineCrashedEvent;


        /// <summary>Map from engine docker tab names to tab names the dock understands</summary>
        private readonly Dictionary<string, string> engineTabToDockTabMap = new Dictionary<string, string>{
            { "Meetings"     , "MEETINGS"  },
            { "Spaces"       , "SPACES"    },
            { "Chat"         , "MESSAGE+"  },
            { "Settings"     , "SPACES_SETTINGS" },
            { "SearchResults", "SPACES"    },
            { "UserProfile"  , "SPACES"    },
            { "OnlineUsers"  , "SPACES"    },
        };

        private readonly ILogger logger = new LazyLogger<SeldaNixSpacesEngineManager>();

        /// <summary>
        /// Replaced on each accepted crash and set to null by CancelEngineCrashTask, so its token
        /// covers only the most recent pending crash notice.
        /// </summary>
        private CancellationTokenSource engineCrashCancellation = new CancellationTokenSource();

        /// <summary>
        /// Created once by LoadEngine and set to null by DestroyEngine; SetSpacesActive
        /// dereferences it, so it must exist before that call.
        /// </summary>
        private Border spacesParent;
        /// <summary>
        /// Created lazily by SetSpacesActive and set back to null on reload so that a fresh control
        /// is built.
        /// </summary>
        private EvrEngineHome spacesControl;
        private SeldaNixSpacesSessionAdapter spacesAdapter;

        /// <summary>
        /// Whether the engine should run in the foreground; ApplySpacesActiveFlag turns it into
        /// Foreground or Background calls.
        /// </summary>
        private bool spacesActive;

        private System.Threading.Tasks.Task engineCrashRestartTask;

        /// <summary>Map of RN message types to C# event handlers</summary>
        private Dictionary<AdapterEventType, Func<JObject, bool>> adapterEventFuncs = EvrEngineAdapterTypes.createEventFuncMap();
        /// <summary>
        /// Holds either the raw name from SetActiveTab or the dock name mapped by
        /// OnTabActivatedEvent; SetActiveTab compares against it to decide whether to click a tab.
        /// </summary>
        private string lastActiveTabName = null;

        public SeldaNixSpacesEngineManager()
        {
            // The map is filled here before LoadEngine hands it to the adapter's
            // SubscribeToEvents.
            adapterEventFuncs[AdapterEventType.MicrophoneEnabled] = OnMicrophoneEnabled;
            adapterEventFuncs[AdapterEventType.CameraEnabled] = OnCameraEnabled;
            adapterEventFuncs[AdapterEventType.PushToTalkEnabled] = OnPushToTalkEnabled;
            adapterEventFuncs[AdapterEventType.OpenPreferences] = OnOpenPreferences;
            adapterEventFuncs[AdapterEventType.MessagePlus] = OnMessagePlusUpdate;
            adapterEventFuncs[AdapterEventType.Analytics] = OnAnalyticsEvent;
            adapterEventFuncs[AdapterEventType.TabActivatedEvent] = OnTabActivatedEvent;
            adapterEventFuncs[AdapterEventType.EngineCrashed] = OnEngineCrashEvent;
        }

        public Border SpacesParent { get { return spacesParent; } }

        // If Spaces is configured in a way that would prevent the engine from unloading view control,then we want to treat
        // it as a persistent instance which is only meant to be disposed when the app closes.
        public bool IsPersistentMode { get { return (spacesAdapter != null && !spacesAdapter.EngineSettings.EnableControlUnload); } }

        public Border LoadEngine()
        {
            // Adapter and Border are created only once, so repeated calls return the same Border;
            // the microphone and camera waiting rule is fixed at adapter creation.
            if (spacesAdapter == null)
            {
                spacesAdapter = new SeldaNixSpacesSessionAdapter();

                spacesAdapter.WaitForMicAndCamera = applyMeetingsMicCamSettings;
                spacesAdapter.SubscribeToEvents(ref adapterEventFuncs);
            }

            if (spacesParent == null)
            {
                spacesParent = new Border();
                spacesParent.BorderThickness = new System.Windows.Thickness(0);
                spacesParent.Visibility = System.Windows.Visibility.Hidden;
            }

            // When returning to a view already bound to this adapter, re-sends the do-not-disturb
            // state that OnSpacesUnloaded forced on.
            if (spacesControl != null && spacesAdapter != null && spacesControl.EngineAdapter == spacesAdapter)
            {
                spacesAdapter.OnSpacesReloaded();
            }

            return spacesParent;
        }

        public void UnloadEngine()
        {
            //if the spaces adapter is Initialized then we used the IControlCache mode previously 
            //Be noted we are not Destroying the adapter here instead just notifying react engine abt the move
            if ((spacesAdapter != null) && !spacesAdapter.EngineSettings.EnableControlUnload && spacesActive)
            {
                // Clearing the flag first makes a second call a no-op; the adapter is only
                // backgrounded here, not stopped.
                spacesActive = false;
                spacesAdapter?.OnSpacesUnloaded();
                spacesAdapter?.Background();
            }
        }

        public void ReloadEngine(bool clearCachedData)
        {
            // The old state is replayed after the control is rebuilt; SetSpacesActive sees a null
            // control and therefore applies that state to the new one.
            var oldActiveState = spacesActive;

            if (spacesAdapter != null)
            {
                // Set before Stop and never set back, so after a reload IsPersistentMode is false
                // and UnloadEngine no longer backgrounds the engine.
                spacesAdapter.EngineSettings.EnableControlUnload = true;
                spacesAdapter.Stop(new JObject());
            }

            if (spacesParent != null)
            {
                spacesParent.Child = null;
            }

            if (clearCachedData)
            {
                spacesAdapter?.DeleteCachedSpacesData();
            }

            // Drops any pending crash notice so a crash from before this reload is not reported
            // after the engine has been rebuilt.
            CancelEngineCrashTask();

            spacesControl = null;
            spacesActive = false;

            // Requires spacesParent from LoadEngine, so this method only works between LoadEngine
            // and DestroyEngine.
            SetSpacesActive(oldActiveState);
            EnsureSpacesAttached();
        }

        /// <summary>Unsubscribes from adapter events and discards reference to native objects</summary>
        public void DestroyEngine()
        {
            if (spacesAdapter != null)
            {
                // Unsubscribing uses the same map instance passed in LoadEngine; after this,
                // LoadEngine builds a new adapter with fresh settings and cleared applied flags.
                spacesAdapter.EngineSettings.EnableControlUnload = true;
                spacesAdapter.UnsubscribeFromEvents(ref adapterEventFuncs);
            }

            if (spacesParent != null)
            {
                //This is the start location container for evr engine
                spacesParent = null;
            }

            if (spacesControl != null)
            {
                spacesControl.EngineAdapter = null;
            }

            CancelEngineCrashTask();
            spacesControl = null;
            spacesAdapter = null;
            spacesActive = false;
        }

        /// <summary>Causes ActiveSpaces engine to crash after a delay</summary>
        /// <param name="delaySecs">number of seconds to wait before crashing EvrEngine</param>
        public void CrashEngine(float delaySecs)
        {
            if (spacesAdapter != null)
            {
                var forceCrashProps = new JObject();
                // The delay is in seconds; for example 2.5 is sent as a delay property of 2.5.
                forceCrashProps["delay"] = delaySecs;
                spacesAdapter.ForceCrash(forceCrashProps);
            }
        }

        /// <summary>
        /// Initialised to false and copied into WaitForMicAndCamera when the adapter is created;
        /// while false, the microphone and camera setters return early and attachment does not wait
        /// for them.
        /// </summary>
        private bool applyMeetingsMicCamSettings = false;

        public void SetUserInfo(JObject value)
        {
            // Example: with valid stored info and a different userToken or userId, the adapter is
            // stopped, its user info cleared and the engine reloaded with cached data deleted; on
            // the first call no valid info is stored, so this block is skipped.
            if (spacesAdapter.HasValidUserInfo() && spacesAdapter.IsNewUserInfo(value))
            {
                try
                {
                    spacesAdapter.Stop();
                }
                catch (Exception e)
                {
                    logger.Error($"Spaces crashed while stopping: {e}");
                }
                // Clearing user info makes AllSettingsApplied false, so the reload below rebuilds
                // the control without binding it until the new info is applied.
                spacesAdapter.ClearUserInfo();
                ReloadEngine(true);
            }

            // Invalid input returns here; after a user change this leaves the engine unbound with
            // no user info.
            if (!spacesAdapter.IsValidUserInfo(value))
            {
                return;
            }

            spacesAdapter.OverrideUserInfo(value);
            EnsureSpacesAttached();
        }

        public void SetUserPreferences(JObject preferences)
        {
            spacesAdapter.LoadUserPreferences(preferences);
            EnsureSpacesAttached();
        }

        public void SetActiveTab(string tabName)
        {
            var activeTabChanged = (lastActiveTabName != tabName);
            var oldActiveTabName = lastActiveTabName;
            lastActiveTabName = tabName;

            // Matching is case-insensitive and by substring, with profile and settings checked
            // first. Example: SPACES_SETTINGS lowercases to spaces_settings and selects Profile,
            // not Spaces.
            tabName = tabName.ToLower();
            // Clicks only happen for a real tab change on a bound control; otherwise only the
            // start location is recorded for the next attach.
            bool haveControl = activeTabChanged &&
                                spacesControl != null &&
                                spacesControl.EngineAdapter != null;

            if (tabName.Contains("profile") || tabName.Contains("settings"))
            {
                spacesAdapter.OverrideStartLocation(InitialLocationType.Profile);
                if (haveControl)
                {
                    spacesControl.SettingsClick(null, null);
                }

                if (activeTabChanged && !string.IsNullOrEmpty(oldActiveTabName))
                {
                    //Send the last active tab AND clear last active tab because controls are unloading
                    var tabDetails = new JObject();
                    tabDetails["name"] = oldActiveTabName;

                    TabActivatedEvent?.Invoke(this, new SpacesEventArgs { Data = tabDetails });
                }
            }
            else if (tabName.Contains("spaces"))
            {
                spacesAdapter.OverrideStartLocation(InitialLocationType.Spaces);
                if (haveControl)
                {
                    spacesControl.SpacesClick(null, null);
                }
            }
            else if (tabName.Contains("message+"))
            {
                spacesAdapter.OverrideStartLocation(InitialLocationType.Chat);
                if (haveControl)
                {
                    spacesControl.ChatClick(null, null);
                }
            }
            else
            {
                // An unrecognised name sets no start location, although lastActiveTabName was
                // already updated above.
                logger.Error("Unhandled tab name: " + tabName);
            }

            EnsureSpacesAttached();
        }

        public void SetMediaDevicesInUse(JObject value)
        {
            spacesAdapter.OverrideMediaDeviceInfo(value);
            EnsureSpacesAttached();
        }

        public void SetMicrophoneEnabled(bool enableMicrophone)
        {
            // Ignored while applyMeetingsMicCamSettings is false, so the adapter's microphone flag
            // is never set in that mode.
            if (!applyMeetingsMicCamSettings)
            {
                return;
            }

            spacesAdapter.OverrideMicrophoneEnabled(enableMicrophone);
            EnsureSpacesAttached();
        }

        public void SetCameraEnabled(bool enableCamera)
        {
            if (!applyMeetingsMicCamSettings)
            {
                return;
            }

            spacesAdapter.OverrideCameraEnabled(enableCamera);
            EnsureSpacesAttached();
        }

        public void SetSpacesActive(bool shouldBeActive)
        {
            bool activeStateChanged = false;

            // The first call builds the control and shows the Border; activeStateChanged forces
            // the state onto the new control even when shouldBeActive already matches
            // spacesActive.
            if (spacesControl == null)
            {
                spacesControl = new EvrEngineHome();
                spacesControl.SetTabControlColumnVisible(false);
                spacesParent.Child = spacesControl;
                spacesParent.Visibility = System.Windows.Visibility.Visible;

                activeStateChanged = true;
            }

            // If this binds the adapter it already applies the state, so the block below may apply
            // it a second time.
            EnsureSpacesAttached();

            if (spacesActive != shouldBeActive || activeStateChanged)
            {
                spacesActive = shouldBeActive;
                ApplySpacesActiveFlag();
            }
        }

        private void EnsureSpacesAttached()
        {
            // Binding needs every required setting and a built control; whichever of these arrives
            // last triggers the attach.
            if (spacesAdapter == null || !spacesAdapter.AllSettingsApplied())
            {
                return;
            }

            if (spacesParent == null || spacesControl == null)
            {
                return;
            }

            if (spacesParent.Child != spacesControl)
            {
                spacesParent.Child = spacesControl;
            }

            // The active state is applied only when the binding changes, so repeated calls after
            // attachment do nothing here.
            if (spacesControl.EngineAdapter != spacesAdapter)
            {
                spacesControl.EngineAdapter = spacesAdapter;
                ApplySpacesActiveFlag();
            }
        }

        private void ApplySpacesActiveFlag()
        {
            if (spacesAdapter != null)
            {
                if (spacesActive)
                {
                    // Foreground is paired with OnSpacesReloaded to resend DND, and Background
                    // with OnSpacesUnloaded to switch microphone and camera off.
                    spacesAdapter.Foreground();
                    spacesAdapter.OnSpacesReloaded();
                }
                else
                {
                    spacesAdapter.Background();
                    spacesAdapter.OnSpacesUnloaded();
                }
            }
        }

        private bool OnMicrophoneEnabled(JObject microphoneEnabledData)
        {
            logger.Info($"Spaces microphone enabled received: {microphoneEnabledData}");
            MicrophoneEnabledEvent?.Invoke(this, new SpacesEventArgs { Data = microphoneEnabledData });

            return true;
        }

        private bool OnCameraEnabled(JObject cameraEnabledData)
        {
            logger.Info($"Spaces camera enabled received: {cameraEnabledData}");
            CameraEnabledEvent?.Invoke(this, new SpacesEventArgs { Data = cameraEnabledData });

            return true;
        }

        private bool OnPushToTalkEnabled(JObject pushToTalkEnabledData)
        {
            logger.Info($"Spaces push to talk enabled received: {pushToTalkEnabledData}");

            return BroadcastPreferenceChanged();
        }

        private bool OnOpenPreferences(JObject preferencesData)
        {
            logger.Info($"Spaces open preferences request received");
            PreferencesPressedEvent?.Invoke(this, new SpacesEventArgs { Data = preferencesData });

            return true;
        }

        private bool OnMessagePlusUpdate(JObject msgPlusData)
        {
            logger.Info($"Spaces MessagePlus update received: {msgPlusData}");
            MessagePlusEvent?.Invoke(this, new SpacesEventArgs { Data = msgPlusData });

            return true;
        }

        private bool OnAnalyticsEvent(JObject analyticsData)
        {
            logger.Info($"Spaces analytics event received: {analyticsData}");

            // All three fields must be present; a missing one is logged and the event is dropped,
            // yet true is still returned.
            if (!analyticsData.TryGetValue("event", out var eventName))
            {
                logger.Error($"event property is missing");
                return true;
            }

            if (!analyticsData.TryGetValue("apiEnv", out var apiEnv))
            {
                logger.Error($"apiEnv property is missing");
                return true;
            }

            if (!analyticsData.TryGetValue("distinct_id", out var distinct_id))
            {
                logger.Error($"distinct_id property is missing");
                return true;
            }

            AnalyticsEvent?.Invoke(this, new SpacesEventArgs { Data = analyticsData });

            return true;
        }

        private bool OnTabActivatedEvent(JObject tabData)
        {
            logger.Info($"Spaces tab activated event received: {tabData}");

            if (!tabData.TryGetValue("name", out JToken tabNameToken))
            {
                logger.Error($"name property is missing");
                return true;
            }

            // Example: the engine reports Chat, which maps to MESSAGE+; a following
            // SetActiveTab("MESSAGE+") then sees no change and skips ChatClick. Unmapped names
            // leave lastActiveTabName as it was, and the event is raised either way.
            string tabName = tabNameToken.Value<string>();
            string dockTabName = null;
            if (tabName != null && engineTabToDockTabMap.TryGetValue(tabName, out dockTabName))
            {
                lastActiveTabName = dockTabName;
                logger.Info($"Overriding last dock tab to {dockTabName} due to spaces tab activated event: {tabData}");
            }

            TabActivatedEvent?.Invoke(this, new SpacesEventArgs { Data = tabData });

            return true;
        }

        private void CancelEngineCrashTask()
        {
            // Cancels before disposing so a pending delay and its continuation see the
            // cancellation; both fields end null, which OnEngineCrashEvent treats as no crash
            // pending.
            if (engineCrashCancellation != null)
            {
                engineCrashCancellation.Cancel();
                engineCrashCancellation.Dispose();
                engineCrashCancellation = null;
            }

            if (engineCrashRestartTask != null)
            {
                engineCrashRestartTask.Dispose();
                engineCrashRestartTask = null;
            }
        }

        private bool OnEngineCrashEvent(JObject crashData)
        {
            logger.Error("EvrEngine crash detected: " + crashData.ToString(Newtonsoft.Json.Formatting.Indented));

            // A crash arriving while the previous notice is still pending is logged and dropped,
            // so listeners get one event per burst.
            if (engineCrashRestartTask != null && !engineCrashRestartTask.IsCompleted)
            {
                logger.Info("EvrEngine crash encountered during crash, ignoring secondary crash.");
                return true;
            }

            CancelEngineCrashTask();
            engineCrashCancellation = new CancellationTokenSource();

            // The same token cancels both the delay and the continuation, so cancelling within the
            // 15 ms keeps EngineCrashedEvent from firing.
            engineCrashRestartTask = System.Threading.Tasks.Task.Delay(EngineCrashRestartDelayMS, engineCrashCancellation.Token).ContinueWith(t =>
            {
                EngineCrashedEvent?.Invoke(this, new SpacesEventArgs { Data = crashData });
            }, engineCrashCancellation.Token);

            return true;
        }

        private bool BroadcastPreferenceChanged()
        {
            if (spacesAdapter != null)
            {
                // Reports the adapter's current push-to-talk value rather than the incoming
                // message, in the shape LoadUserPreferences reads; without an adapter nothing is
                // raised and false is returned.
                var newPreferences = spacesAdapter.SaveUserPreferences();
                SpacesPreferenceChangedEvent?.Invoke(this, new SpacesEventArgs { Data = newPreferences });
                
                return true;
            }

            return false;
        }
    }
}
