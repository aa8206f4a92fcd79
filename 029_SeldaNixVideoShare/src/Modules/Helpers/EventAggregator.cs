/*
 * Keeps one ReactContext in a static property and sends named React events through it.
 * UpdateReactContext must run before any Raise method, because they pass whatever context is
 * stored, which starts as null.
 */
using SeldaNix.ReactExtensions.Events;
using SeldaNix.VideoShare.Modules.DTOs;
using ReactNative.Bridge;
using System;

namespace SeldaNix.VideoShare.Modules.Helpers
{
    internal static class EventAggregator
    {
        private static ReactContext Context { get; set; } = null;

        public static void UpdateReactContext(ReactContext context)
        {
            if (context == null)
            {
                // A null context throws here and leaves the previously stored context in place.
                throw new ArgumentException($"ReactContext is null");
            }

            Context = context;
        }

        public static void RaiseStopSharingRequested()
        {
            var vssStopSharingRequested = new ReactEvent("vssStopSharingRequested");
            vssStopSharingRequested.Dispatch(Context, null);
        }

        public static void RaiseMixPanelEvent(PlayerEventReason reason)
        {
            var playerEvent = new ReactEvent("vssPlayerEvent");
            // The reason goes to JavaScript as the enum member's name, not its numeric value.
            playerEvent.Dispatch(Context, reason.ToString());
        }
    }
}
