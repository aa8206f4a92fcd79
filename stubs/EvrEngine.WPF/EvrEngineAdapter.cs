// Stand-in for EvrEngine.WPF (the Spaces engine): the adapter between a host and the engine. Plain: no
// engine runs; commands are kept in the settings, and the engine's events reach the handlers
// subscribed here when the view (or a host) raises them.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Settings = EvrEngine.WPF.DTOs.EngineSettings.EngineSettings;

namespace EvrEngine.WPF.Core
{
    public static class EvrEngineAdapterTypes
    {
        public enum AdapterEventType
        {
            RequestJoinMeeting,
            MicrophoneEnabled,
            CameraEnabled,
            PushToTalkEnabled,
            OpenPreferences,
            MessagePlus,
            Analytics,
            TabActivatedEvent,
            EngineCrashed,
        }

        public enum InitialLocationType
        {
            Spaces,
            Chat,
            Profile,
        }

        /// <summary>A map with an entry for every event type; each entry leaves the event unhandled.</summary>
        public static Dictionary<AdapterEventType, Func<JObject, bool>> createEventFuncMap()
        {
            return Enum.GetValues(typeof(AdapterEventType)).Cast<AdapterEventType>()
                .ToDictionary(type => type, type => (Func<JObject, bool>)(data => false));
        }
    }

    public class EvrEngineAdapter
    {
        private readonly Dictionary<EvrEngineAdapterTypes.AdapterEventType, List<Func<JObject, bool>>> handlers =
            new Dictionary<EvrEngineAdapterTypes.AdapterEventType, List<Func<JObject, bool>>>();

        public Settings EngineSettings { get; set; } = new Settings();

        /// <summary>Whether the engine is running and in the foreground.</summary>
        public bool IsStarted { get; private set; }
        public bool IsForeground { get; private set; }

        public void SubscribeToEvent(EvrEngineAdapterTypes.AdapterEventType type, Func<JObject, bool> handler)
        {
            lock (handlers)
            {
                if (!handlers.TryGetValue(type, out var list))
                {
                    handlers[type] = list = new List<Func<JObject, bool>>();
                }
                list.Add(handler);
            }
        }

        public void UnsubscribeFromEvent(EvrEngineAdapterTypes.AdapterEventType type, Func<JObject, bool> handler)
        {
            lock (handlers)
            {
                if (handlers.TryGetValue(type, out var list))
                {
                    list.Remove(handler);
                }
            }
        }

        public void SubscribeToEvents(ref Dictionary<EvrEngineAdapterTypes.AdapterEventType, Func<JObject, bool>> eventFuncs)
        {
            foreach (var pair in eventFuncs)
            {
                SubscribeToEvent(pair.Key, pair.Value);
            }
        }

        public void UnsubscribeFromEvents(ref Dictionary<EvrEngineAdapterTypes.AdapterEventType, Func<JObject, bool>> eventFuncs)
        {
            foreach (var pair in eventFuncs)
            {
                UnsubscribeFromEvent(pair.Key, pair.Value);
            }
        }

        /// <summary>The engine's side: hands an event to its handlers; true when one handled it.</summary>
        public bool RaiseEvent(EvrEngineAdapterTypes.AdapterEventType type, JObject data)
        {
            Func<JObject, bool>[] list;
            lock (handlers)
            {
                list = handlers.TryGetValue(type, out var found) ? found.ToArray() : new Func<JObject, bool>[0];
            }
            var handled = false;
            foreach (var handler in list)
            {
                handled |= handler(data);
            }
            return handled;
        }

        public void SetUser(JObject userInfo) => EngineSettings.UserInfo = userInfo;

        public void SetPushToTalkEnabled(bool enabled) => EngineSettings.PushToTalkEnabled = enabled;

        public void SetDoNotDisturbEnabled(bool enabled) => EngineSettings.DoNotDisturbEnabled = enabled;

        public void SetMediaDeviceInfo(JObject mediaDevices)
        {
        }

        public void SetMicEnabled(bool enabled)
        {
        }

        public void SetCameraEnabled(bool enabled)
        {
        }

        public void Start() => IsStarted = true;

        public void Stop(JObject props = null)
        {
            IsStarted = false;
            IsForeground = false;
        }

        public void Foreground() => IsForeground = true;

        public void Background() => IsForeground = false;

        /// <summary>Reports an engine crash, as the engine does when it fails.</summary>
        public void ForceCrash(JObject props)
        {
            Stop();
            RaiseEvent(EvrEngineAdapterTypes.AdapterEventType.EngineCrashed, props ?? new JObject());
        }
    }
}
