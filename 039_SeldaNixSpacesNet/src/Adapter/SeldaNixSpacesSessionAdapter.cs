/*
 * Holds the engine settings for one embedded engine session and collects the host's user info,
 * preferences, start location, media devices and, optionally, microphone and camera state, setting
 * a flag as each is applied. AllSettingsApplied combines those flags, and the manager binds the
 * engine view only once it reports true. The constructor registers the join-meeting handler and
 * then builds the initial EngineSettings, which every later override writes into. Validation
 * helpers throw or return false before any setting is touched, so rejected input leaves the stored
 * state as it was.
 */
using SeldaNix.Common.App.Config;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Protocol.Builders;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Protocol.Utilities;
using EvrEngine.WPF.Core;
using EvrEngine.WPF.DTOs;
using EvrEngine.WPF.DTOs.EngineSettings;
using Newtonsoft.Json.Linq;
using WelvoNor.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using static EvrEngine.WPF.Core.EvrEngineAdapterTypes;

// SeldaNixSpacesSessionAdapter used by SeldaNixSpacesEngineManager to:
//      1. instantiate engine settings
//      2. instantiate event subscription map:i.e, receive request/outcome from RN through EvrEngine & 
//         send request/outcome to RN layer through EvrEngine
//      3. join schedule meeting

namespace SeldaNix.Spaces.Net.Adapter
{
    /// <summary>
    /// Adapter subclass whose EngineSettings and Set* calls come from EvrEngineAdapter; the manager
    /// creates one instance and keeps it across reloads until DestroyEngine.
    /// </summary>
    public class SeldaNixSpacesSessionAdapter : EvrEngineAdapter
    {
        /// <summary>
        /// Key shared by LoadUserPreferences and SaveUserPreferences, so saved preferences can be
        /// read back by the loader.
        /// </summary>
        private const string PttEnabledJsonKey = "ptt_enabled";
        /// <summary>
        /// Keys compared by IsNewUserInfo; a change in either one counts as a different user.
        /// </summary>
        private const string UserTokenJsonKey = "userToken";
        private const string UserIDJsonKey = "userId";

        /// <summary>
        /// When false, AllSettingsApplied ignores the microphone and camera flags, so the engine
        /// can attach before either override arrives.
        /// </summary>
        public bool WaitForMicAndCamera { get; set; } = true;

        private Func<JObject, bool> JoinMeetingRequestHandler { get; }

        private readonly ILogger logger = new LazyLogger<SeldaNixSpacesSessionAdapter>();
        /// <summary>
        /// Each flag turns true when its Override or Load method succeeds; only ClearUserInfo sets
        /// one back to false.
        /// </summary>
        private bool userInfoApplied = false;
        private bool userPreferencesApplied = false;
        private bool startLocationApplied = false;
        private bool mediaDeviceInfoApplied = false;
        private bool microphoneEnabledApplied = false;
        private bool cameraEnabledApplied = false;
        /// <summary>
        /// Read by InitEngineSettings and OnSpacesReloaded; when true, rejoining Spaces turns
        /// do-not-disturb on whatever the stored setting is.
        /// </summary>
        private bool forceDNDWhenJoiningSpaces = false;

        public SeldaNixSpacesSessionAdapter()
        {
            // Assigned before subscribing because SubscribeToEngineAdapterEvents passes this
            // delegate, and the same instance is needed for the unsubscribe to match.
            JoinMeetingRequestHandler = JoinMeetingHandler;
            SubscribeToEngineAdapterEvents();
            InitEngineSettings();
        }

        public void OverrideUserInfo(JObject newSettings)
        {
            logger.Info($"User Information: {newSettings}");

            // Throws on invalid input before anything is stored, so a rejected object leaves the
            // previous user info and flag unchanged.
            ValidateUserInfo(newSettings);

            EngineSettings.UserInfo = newSettings;
            SetUser(newSettings);

            userInfoApplied = true;
        }

        /// <summary>
        /// Resetting the flag makes AllSettingsApplied false until new user info is applied, so the
        /// manager will not bind the engine in between.
        /// </summary>
        public void ClearUserInfo()
        {
            EngineSettings.UserInfo = null;
            userInfoApplied = false;
        }

        public bool HasValidUserInfo()
        {
            return IsValidUserInfo(EngineSettings.UserInfo);
        }

        /// <summary>
        /// Turns the throwing ValidateUserInfo into a bool; null and any missing or mistyped field
        /// both give false.
        /// </summary>
        public bool IsValidUserInfo(JObject rawUserInfo)
        {
            try
            {
                ValidateUserInfo(rawUserInfo);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool IsNewUserInfo(JObject rawUserInfo)
        {
            // Both objects must be non-null; the manager only calls this after HasValidUserInfo
            // succeeds, so the stored side is set. Example: the same userToken with userId 7
            // stored and 8 incoming gives true.
            return !IsUserInfoFieldIdentical(rawUserInfo, EngineSettings.UserInfo, UserTokenJsonKey) ||
                   !IsUserInfoFieldIdentical(rawUserInfo, EngineSettings.UserInfo, UserIDJsonKey);
        }

        public void LoadUserPreferences(JObject newPreferences)
        {
            logger.Info($"User Preferences: {newPreferences}");

            // A missing or non-boolean ptt_enabled is ignored, yet the preferences still count as
            // applied below.
            if( newPreferences.TryGetValue(PttEnabledJsonKey, out JToken pttEnabledToken) &&
                pttEnabledToken.Type == Newtonsoft.Json.Linq.JTokenType.Boolean)
            {
                var pttEnabled = (bool)pttEnabledToken;

                // Skips the engine call when the value already matches, so reloading the same
                // preferences sends nothing.
                if (EngineSettings.PushToTalkEnabled != pttEnabled)
                {
                    SetPushToTalkEnabled(pttEnabled);
                }
            }

            userPreferencesApplied = true;
        }

        public JObject SaveUserPreferences()
        {
            var result = new JObject();
            result[PttEnabledJsonKey] = EngineSettings.PushToTalkEnabled;

            return result;
        }

        public void OverrideStartLocation(InitialLocationType startLocation)
        {
            logger.Info($"Start Location: {startLocation}");
            EngineSettings.InitialLocation = startLocation;

            startLocationApplied = true;
        }

        public void OverrideMediaDeviceInfo(JObject newInfo)
        {
            logger.Info($"Media Devices: {newInfo}");

            // Missing required devices leave mediaDeviceInfoApplied false, so the engine stays
            // unattached until valid info arrives; a null object throws instead.
            if (!ValidateMediaDevices(newInfo))
            {
                logger.Info($"Ignoring media device information, missing required elements.");
                return;
            }

            SetMediaDeviceInfo(newInfo);

            mediaDeviceInfoApplied = true;
        }

        public void OverrideMicrophoneEnabled(bool enableMicrophone)
        {
            logger.Info($"Microphone Enabled: {enableMicrophone}");
            SetMicEnabled(enableMicrophone);
            microphoneEnabledApplied = true;
        }

        public void OverrideCameraEnabled(bool enableCamera)
        {
            logger.Info($"Camera Enabled: {enableCamera}");
            SetCameraEnabled(enableCamera);
            cameraEnabledApplied = true;
        }

        public bool AllSettingsApplied()
        {
            // Example: with WaitForMicAndCamera false, the four core flags alone decide the
            // result; with it true, both the microphone and camera overrides must also have run.
            if (userInfoApplied &&
                userPreferencesApplied &&
                startLocationApplied &&
                mediaDeviceInfoApplied &&
                (!WaitForMicAndCamera || microphoneEnabledApplied) &&
                (!WaitForMicAndCamera || cameraEnabledApplied))
            {
                return true;
            }

            return false;
        }

        public void OnSpacesUnloaded()
        {
            logger.Info("Spaces unloaded");

            // OnSpacesUnload is also called when the quick settings will be shown.
            // We don't want to change the DND value if it was set by quick settings.
            var oldValue = EngineSettings.DoNotDisturbEnabled;

            SetMicEnabled(false);
            SetCameraEnabled(false);
            //Setting the DND to TRUE will set the UI mic icon to be in disabled state.
            SetDoNotDisturbEnabled(true);

            // Puts back only the stored setting, so the next OnSpacesReloaded re-sends the value
            // held before unloading rather than the forced true.
            EngineSettings.DoNotDisturbEnabled = oldValue;
        }

        public void OnSpacesReloaded()
        {
            logger.Info("Spaces reloaded");

            // Re-sends the stored DND value, or true when forcing is on, replacing the forced DND
            // that OnSpacesUnloaded sent.
            SetDoNotDisturbEnabled(forceDNDWhenJoiningSpaces || EngineSettings.DoNotDisturbEnabled);
        }

        public void DeleteCachedSpacesData()
        {
            // Each folder name is resolved under the base data path and deleted recursively; a
            // folder that fails to delete is logged and the loop moves on to the rest.
            foreach (var dataFolder in EngineSettings.AppDataFolders)
            {
                var dataFolderPath = System.IO.Path.Combine(ApplicationConstants.BaseDataPath, dataFolder);
                if (System.IO.Directory.Exists(dataFolderPath))
                {
                    try
                    {
                        System.IO.Directory.Delete(dataFolderPath, true);
                    }
                    catch(Exception e)
                    {
                        logger.Error($"Failed to clear spaces data directory '{dataFolderPath}': {e}");
                    }
                }
            }
        }

        private void InitEngineSettings()
        {
            EngineSettings = new EngineSettings();
            EngineSettings.AutoStartOnBind = true;
            EngineSettings.BaseLogPath = ApplicationConstants.BaseLogPath;
            EngineSettings.BaseDataPath = ApplicationConstants.BaseDataPath;
            EngineSettings.AppVersion = ApplicationConstants.ProductVersion;
            // With unloading disabled the manager treats this adapter as persistent; ReloadEngine
            // and DestroyEngine later switch this to true.
            EngineSettings.EnableControlUnload = false;

            if (forceDNDWhenJoiningSpaces)
            {
                EngineSettings.DoNotDisturbEnabled = true;
            }

            logger.Info("Engine initialized with settings: " + Newtonsoft.Json.JsonConvert.SerializeObject(EngineSettings, Newtonsoft.Json.Formatting.Indented));
        }

        private void SubscribeToEngineAdapterEvents()
        {
            // Removing first keeps a repeated subscribe from registering the handler twice.
            UnsubscribeFromEngineAdapterEvents();
            SubscribeToEvent(AdapterEventType.RequestJoinMeeting, JoinMeetingRequestHandler);
        }

        private void UnsubscribeFromEngineAdapterEvents()
        {
            UnsubscribeFromEvent(AdapterEventType.RequestJoinMeeting, JoinMeetingRequestHandler);
        }

        private bool JoinMeetingHandler(JObject meetingInfo)
        {
            // Builds the meeting context from the request's id, passcode and title fields and
            // posts it through ProtocolExecutor; the handler returns true in every case.
            MeetingContext meetingContext = new MeetingContextBuilder()
                .WithMeetingApi("https://meetings.example")
                .WithMeetingId(meetingInfo.ValueOrEmptyString("numericMeetingId"))
                .WithParticipantPasscode(meetingInfo.ValueOrEmptyString("attendeePasscode"))
                .WithRolePasscode(meetingInfo.ValueOrEmptyString("attendeePasscode"))
                .WithMeetingTitle(meetingInfo.ValueOrEmptyString("title"))
                .WithSource("Spaces")
                .Build();

            var protocolData = new MeetingProtocolBuilder()
                .WithMeetingContext(meetingContext)
                .Build(true, 30);

            ProtocolExecutor.Post(protocolData);

            return true;
        }

        /// <summary>
        /// Requires userToken as a JSON string, userId as a JSON integer and username as a string.
        /// Example: userToken "a", userId "42", username "b" fails the integer check because the id
        /// is a string token.
        /// </summary>
        private void ValidateUserInfo(JObject userInfo)
        {
            if (userInfo == null)
            {
                throw new ArgumentNullException("userInfo");
            }

            if (!userInfo.TryGetValue(UserTokenJsonKey, out JToken userTokenToken) ||
                userTokenToken.Type != Newtonsoft.Json.Linq.JTokenType.String)
            {
                throw new ArgumentException("UserToken property is missing", nameof(userInfo));
            }

            if (!userInfo.TryGetValue(UserIDJsonKey, out JToken userIDToken) ||
                userIDToken.Type != Newtonsoft.Json.Linq.JTokenType.Integer)
            {
                throw new ArgumentException("UserID property is missing", nameof(userInfo));
            }

            if (!userInfo.TryGetValue("username", out JToken usernameToken) ||
                usernameToken.Type != Newtonsoft.Json.Linq.JTokenType.String)
            {
                throw new ArgumentException("Username property is missing", nameof(userInfo));
            }
        }

        private bool IsUserInfoFieldIdentical(JObject userInfo1, JObject userInfo2, string field)
        {
            // A field missing from both sides gives false, so IsNewUserInfo treats that pair as
            // new; when present on both, the values are compared structurally with DeepEquals.
            var info1Success = userInfo1.TryGetValue(field, out var info1Value);
            var info2Success = userInfo2.TryGetValue(field, out var info2Value);

            if (info1Success != info2Success)
            {
                return false;
            }

            return info1Success && JToken.DeepEquals(info1Value, info2Value);
        }

        private bool ValidateMediaDeviceEntry(JObject mediaDevices, string deviceKey)
        {
            if (!mediaDevices.TryGetValue(deviceKey, out JToken deviceToken))
            {
                return false;
            }

            // A null device is removed from the caller's object and still counts as valid, so
            // SetMediaDeviceInfo receives the object without that key.
            if (deviceToken.Type == Newtonsoft.Json.Linq.JTokenType.Null) 
            {
                //If the code is coming here, that means provided value of the deviceToken is null 
                //So empty all the properties of the device which has null --  Endpoint construction fails 
                mediaDevices.Remove(deviceKey);
                return true;
            }
            else if (deviceToken.Type != Newtonsoft.Json.Linq.JTokenType.Object)
            {
                return false;
            }

            // An object device needs a string name; any other value type, or a missing key, fails
            // the entry.
            JObject device = deviceToken.ToObject<JObject>();
            if (!device.TryGetValue("name", out JToken nameToken) ||
                nameToken.Type != Newtonsoft.Json.Linq.JTokenType.String)
            {
                return false;
            }

            return true;
        }

        private bool ValidateMediaDevices(JObject mediaDevices)
        {
            if (mediaDevices == null)
            {
                throw new ArgumentNullException("mediaDevices");
            }

            // AudioIn and AudioOut are both required; AudioIn is checked first, so a null AudioIn
            // is already removed even if AudioOut then fails.
            if (!ValidateMediaDeviceEntry(mediaDevices, "AudioIn"))
            {
                return false;
            }

            if (!ValidateMediaDeviceEntry(mediaDevices, "AudioOut"))
            {
                return false;
            }

            return true;
        }
    }
}
