/*
 * Converts each media client event argument and capability object between the in-process model
 * types and the generated protobuf message types that share their names, with one ToProto and
 * ToModel extension pair per type. ToProto builds a wire message from a model, and ToModel
 * rebuilds a model from a message. Every method returns null for null input and otherwise returns
 * a newly created object. Scalar fields are copied directly, enums go through EnumAdapter, results
 * through ResultAdapter, nested models through MediaClientModelsAdapter, repeated fields through
 * CollectionAdapter, and capability objects through overloads in this class. Exceptions cross the
 * wire only as message text and come back as InvalidOperationException, so their original type is
 * not kept.
 */
namespace SeldaNix.MediaClient.Protocol.Adapters
{
    using System;
    using System.Linq;
    using SeldaNix.MediaClient.Extensions;
    using SeldaNix.MediaClient.Protocol.Protobuf;

    /// <summary>
    /// ToProto and ToModel are overloaded across every pair, so the compiler picks the overload
    /// from the static type of the argument. A call inside this class such as
    /// ToProto(value.MediaSessionCapabilities) therefore resolves to the overload for that
    /// property's declared type, not to one chosen at run time.
    /// </summary>
    static class MediaClientEventsAdapter
    {
        /// <summary>
        /// Only the event type and error code are carried, and both are enum translations through
        /// EnumAdapter, so this pair must change whenever either enum gains a member that needs
        /// mapping.
        /// </summary>
        public static AudioContentShareEventArgs ToProto(this SeldaNix.MediaClient.Events.AudioContentShareEventArgs value)
        {
            // Null in gives null out. Every method here follows this rule, so an absent event
            // stays absent instead of becoming an empty message whose fields all read as defaults.
            if (value == null)
            {
                return null;
            }

            return new AudioContentShareEventArgs()
            {
                EventType = EnumAdapter.ToProto(value.EventType),
                ErrorCode = EnumAdapter.ToProto(value.ErrorCode),
            };
        }

        /// <summary>
        /// This is the inverse of the ToProto above. The Protobuf prefix resolves to the same
        /// generated message type as the unqualified name used elsewhere, because the model event
        /// types are always written with their full namespace.
        /// </summary>
        public static SeldaNix.MediaClient.Events.AudioContentShareEventArgs ToModel(this Protobuf.AudioContentShareEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.AudioContentShareEventArgs()
            {
                EventType = EnumAdapter.ToModel(value.EventType),
                ErrorCode = EnumAdapter.ToModel(value.ErrorCode),
            };
        }

        /// <summary>
        /// Maps a content share event, including nested share info and participant, which
        /// MediaClientModelsAdapter converts. The error travels as text only.
        /// </summary>
        public static ContentShareEventArgs ToProto(this SeldaNix.MediaClient.Events.ContentShareEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            // NewState and OldState are nullable on the model but not in the message.
            // GetValueOrDefault turns a missing state into the enum's zero value before
            // translation, so a missing state is sent exactly like a state equal to that zero
            // value, and the receiver cannot tell the two apart. A null Error becomes an empty
            // string, which ToModel reads as no error.
            return new ContentShareEventArgs()
            {
                // A type of event.
                EventType = EnumAdapter.ToProto(value.EventType),

                // New content share state.
                NewState = EnumAdapter.ToProto(value.NewState.GetValueOrDefault()),

                // Old content share state.
                OldState = EnumAdapter.ToProto(value.OldState.GetValueOrDefault()),

                // Content share information.
                ContentShareInfo = MediaClientModelsAdapter.ToProto(value.ContentShareInfo),

                Participant = MediaClientModelsAdapter.ToProto(value.Participant),

                // Error happens during content share operation
                Error = value.Error != null ? value.Error.Message.Safe() : string.Empty,
            };
        }

        /// <summary>
        /// Rebuilds the content share event, with states translated by EnumAdapter and nested
        /// objects by MediaClientModelsAdapter.
        /// </summary>
        public static SeldaNix.MediaClient.Events.ContentShareEventArgs ToModel(this ContentShareEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            // A non-empty error string becomes a new InvalidOperationException holding only that
            // text, so the sender's exception type, stack trace and inner exceptions are lost. An
            // empty string means no error, so an exception whose message arrived empty is read
            // back as no error at all.
            return new SeldaNix.MediaClient.Events.ContentShareEventArgs()
            {
                // A type of event.
                EventType = EnumAdapter.ToModel(value.EventType),

                // New content share state.
                NewState = EnumAdapter.ToModel(value.NewState),

                // Old content share state.
                OldState = EnumAdapter.ToModel(value.OldState),

                // Content share information.
                ContentShareInfo = MediaClientModelsAdapter.ToModel(value.ContentShareInfo),

                Participant = MediaClientModelsAdapter.ToModel(value.Participant),

                // Error happens during content share operation.
                Error = !string.IsNullOrEmpty(value.Error) ? new InvalidOperationException(value.Error) : default(Exception),
            };
        }

        /// <summary>
        /// Copies the token status and how the token was acquired, both as enum translations. No
        /// other token data is sent.
        /// </summary>
        public static CollaborationTokenEventArgs ToProto(this SeldaNix.MediaClient.Events.CollaborationTokenEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new CollaborationTokenEventArgs()
            {
                TokenStatus = EnumAdapter.ToProto(value.TokenStatus),

                AcquisitionMode = EnumAdapter.ToProto(value.AcquisitionMode),
            };
        }

        /// <summary>
        /// Inverse of the ToProto above, using EnumAdapter's model-side overloads for the same two
        /// fields.
        /// </summary>
        public static SeldaNix.MediaClient.Events.CollaborationTokenEventArgs ToModel(this CollaborationTokenEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.CollaborationTokenEventArgs()
            {
                TokenStatus = EnumAdapter.ToModel(value.TokenStatus),
                AcquisitionMode = EnumAdapter.ToModel(value.AcquisitionMode),
            };
        }

        /// <summary>
        /// The message has no fields to fill, so the event's presence is the whole signal. A
        /// non-null model always yields a non-null message, which lets the receiver still raise the
        /// event.
        /// </summary>
        public static CollaborationTokenRevokeCompletedEventArgs ToProto(this SeldaNix.MediaClient.Events.CollaborationTokenRevokeCompletedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new CollaborationTokenRevokeCompletedEventArgs();
        }

        /// <summary>
        /// Any non-null message produces a fresh model event with nothing copied, because neither
        /// side holds data.
        /// </summary>
        public static SeldaNix.MediaClient.Events.CollaborationTokenRevokeCompletedEventArgs ToModel(this CollaborationTokenRevokeCompletedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.CollaborationTokenRevokeCompletedEventArgs();
        }

        public static ContentShareTokenEventArgs ToProto(this SeldaNix.MediaClient.Events.ContentShareTokenEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            // The model event carries no grant direction, so the wire's stays Unknown.
            return new ContentShareTokenEventArgs();
        }

        public static SeldaNix.MediaClient.Events.ContentShareTokenEventArgs ToModel(this ContentShareTokenEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.ContentShareTokenEventArgs();
        }

        public static ContentShareTokenRevokeCompletedEventArgs ToProto(this SeldaNix.MediaClient.Events.ContentShareTokenRevokeCompletedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            // Like the collaboration token's, this event has no fields.
            return new ContentShareTokenRevokeCompletedEventArgs();
        }

        public static SeldaNix.MediaClient.Events.ContentShareTokenRevokeCompletedEventArgs ToModel(this ContentShareTokenRevokeCompletedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.ContentShareTokenRevokeCompletedEventArgs();
        }

        /// <summary>
        /// A plain boolean copy in both directions. A message whose Enabled was never set reads
        /// back as false, so a model set to false and a default message look the same.
        /// </summary>
        public static ContentStreamEventArgs ToProto(this SeldaNix.MediaClient.Events.ContentStreamEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new ContentStreamEventArgs()
            {
                Enabled = value.Enabled,
            };
        }

        /// <summary>
        /// Inverse of the ToProto above. The flag is copied as is.
        /// </summary>
        public static SeldaNix.MediaClient.Events.ContentStreamEventArgs ToModel(this ContentStreamEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.ContentStreamEventArgs()
            {
                Enabled = value.Enabled,
            };
        }

        /// <summary>
        /// MessageType is translated by EnumAdapter, while Data is assigned directly with no
        /// conversion. The model and message properties must therefore be assignable to each other,
        /// and the payload is not inspected here.
        /// </summary>
        public static RDCSessionUpdatedEventArgs ToProto(this SeldaNix.MediaClient.Events.RDCSessionUpdatedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new RDCSessionUpdatedEventArgs()
            {
                MessageType = EnumAdapter.ToProto(value.MessageType),

                Data = value.Data,
            };
        }

        /// <summary>
        /// Inverse of the ToProto above. Data is assigned straight back, so both directions handle
        /// the payload the same way.
        /// </summary>
        public static SeldaNix.MediaClient.Events.RDCSessionUpdatedEventArgs ToModel(this RDCSessionUpdatedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.RDCSessionUpdatedEventArgs()
            {
                MessageType = EnumAdapter.ToModel(value.MessageType),

                Data = value.Data,
            };
        }

        /// <summary>
        /// Copies the connection status as an enum translation. It is the only field this event
        /// carries.
        /// </summary>
        public static DCPConnectionStatusEventArgs ToProto(this SeldaNix.MediaClient.Events.DCPConnectionStatusEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new DCPConnectionStatusEventArgs()
            {
                ConnectionStatus = EnumAdapter.ToProto(value.ConnectionStatus),
            };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.DCPConnectionStatusEventArgs ToModel(this DCPConnectionStatusEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.DCPConnectionStatusEventArgs()
            {
                ConnectionStatus = EnumAdapter.ToModel(value.ConnectionStatus),
            };
        }


        /// <summary>
        /// Copies the two display flags one to one. A flag left unset in the message reads back as
        /// false.
        /// </summary>
        public static DisplayDeviceEventArgs ToProto(this SeldaNix.MediaClient.Events.DisplayDeviceEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new DisplayDeviceEventArgs()
            {
                LayoutChanged = value.LayoutChanged,

                EndSharing = value.EndSharing
            };
        }

        /// <summary>
        /// Inverse of the ToProto above, with the same two flags.
        /// </summary>
        public static SeldaNix.MediaClient.Events.DisplayDeviceEventArgs ToModel(this DisplayDeviceEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.DisplayDeviceEventArgs()
            {
                LayoutChanged = value.LayoutChanged,

                EndSharing = value.EndSharing
            };
        }

        /// <summary>
        /// Local audio mute state, copied as a single boolean in each direction.
        /// </summary>
        public static LocalAudioEventArgs ToProto(this SeldaNix.MediaClient.Events.LocalAudioEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new LocalAudioEventArgs()
            {
                IsMuted = value.IsMuted,
            };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.LocalAudioEventArgs ToModel(this LocalAudioEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.LocalAudioEventArgs()
            {
                IsMuted = value.IsMuted,
            };
        }

        /// <summary>
        /// Local video mute state. Its shape and handling match the local audio pair above.
        /// </summary>
        public static LocalVideoEventArgs ToProto(this SeldaNix.MediaClient.Events.LocalVideoEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new LocalVideoEventArgs()
            {
                IsMuted = value.IsMuted,
            };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.LocalVideoEventArgs ToModel(this LocalVideoEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.LocalVideoEventArgs()
            {
                IsMuted = value.IsMuted,
            };
        }

        /// <summary>
        /// Copies whether the hardware audio device is off hook.
        /// </summary>
        public static HardwareAudioOffHookEventArgs ToProto(this SeldaNix.MediaClient.Events.HardwareAudioOffHookEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new HardwareAudioOffHookEventArgs()
            {
                IsOffHook = value.IsOffHook,
            };
        }

        /// <summary>
        /// The model event is built through its constructor rather than an object initializer, so
        /// IsOffHook is passed as the single argument.
        /// </summary>
        public static SeldaNix.MediaClient.Events.HardwareAudioOffHookEventArgs ToModel(this HardwareAudioOffHookEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.HardwareAudioOffHookEventArgs(value.IsOffHook);
        }

        /// <summary>
        /// Copies the hardware mute flag into the message's IsMuted field.
        /// </summary>
        public static HardwareAudioMuteEventArgs ToProto(this SeldaNix.MediaClient.Events.HardwareAudioMuteEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new HardwareAudioMuteEventArgs()
            {
                IsMuted = value.IsMuted,
            };
        }

        /// <summary>
        /// Like the off-hook event, the model is constructed with the flag as its only argument.
        /// </summary>
        public static SeldaNix.MediaClient.Events.HardwareAudioMuteEventArgs ToModel(this HardwareAudioMuteEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.HardwareAudioMuteEventArgs(value.IsMuted);
        }

        /// <summary>
        /// Sends both the activation and mute state of the HID device manager in one message.
        /// </summary>
        public static HidDeviceManagerStateChangedEventArgs ToProto(this SeldaNix.MediaClient.Events.HidDeviceManagerStateChangedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new HidDeviceManagerStateChangedEventArgs()
            {
                IsActivated = value.IsActivated,
                IsMuted = value.IsMuted,
            };
        }

        /// <summary>
        /// The arguments are passed as IsActivated then IsMuted. Both are bool, so a change to the
        /// constructor's parameter order would still compile and silently swap the two flags, and
        /// this call must be kept in step by hand.
        /// </summary>
        public static SeldaNix.MediaClient.Events.HidDeviceManagerStateChangedEventArgs ToModel(this HidDeviceManagerStateChangedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.HidDeviceManagerStateChangedEventArgs(value.IsActivated, value.IsMuted);
        }

        /// <summary>
        /// The deinitialization result is converted by ResultAdapter. It is the only field this
        /// event carries.
        /// </summary>
        public static MediaClientDeinitializedEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaClientDeinitializedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaClientDeinitializedEventArgs()
            {
                Result = ResultAdapter.ToProto(value.Result),
            };
        }

        /// <summary>
        /// The converted result is handed to the model's constructor rather than set afterwards.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaClientDeinitializedEventArgs ToModel(this MediaClientDeinitializedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaClientDeinitializedEventArgs(ResultAdapter.ToModel(value.Result));
        }

        /// <summary>
        /// The null check is written the other way round from most methods here, but the outcome is
        /// the same: a new empty message for a non-null event, and null otherwise.
        /// </summary>
        public static MediaClientDeinitializingEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaClientDeinitializingEventArgs value)
        {
            if (value != null)
            {
                return new MediaClientDeinitializingEventArgs();
            }

            return null;
        }

        /// <summary>
        /// Produces an empty model event for any non-null message, since no data is carried.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaClientDeinitializingEventArgs ToModel(this MediaClientDeinitializingEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaClientDeinitializingEventArgs();
        }

        /// <summary>
        /// Converts a capability DTO rather than an event. MediaClientCapabilities below reaches
        /// this overload for its nested field through overload resolution on the property type.
        /// </summary>
        public static MediaSessionCapabilities ToProto(this SeldaNix.MediaClient.DTOs.MediaSessionCapabilities value)
        {
            if (value == null)
            {
                return null;
            }

            MediaSessionCapabilities protoValue = new MediaSessionCapabilities();

            // The attributes are copied with no conversion, since both sides map the same keys to
            // the same values. The message's map field is read-only, so it is filled in place
            // instead of assigned.
            protoValue.RequiredAttributes.Add(value.RequiredAttributes);

            return protoValue;
        }

        /// <summary>
        /// Builds the model's attribute dictionary from the message's map.
        /// </summary>
        public static SeldaNix.MediaClient.DTOs.MediaSessionCapabilities ToModel(this MediaSessionCapabilities value)
        {
            if (value == null)
            {
                return null;
            }

            SeldaNix.MediaClient.DTOs.MediaSessionCapabilities modelValue = new SeldaNix.MediaClient.DTOs.MediaSessionCapabilities();

            // Each map entry is written through the indexer into the dictionary the new model
            // already holds, so a repeated key would keep its last value instead of throwing.
            // Protobuf map keys are unique, so in practice each entry is written once.
            foreach (var attribute in value.RequiredAttributes)
            {
                modelValue.RequiredAttributes[attribute.Key] = attribute.Value;
            }

            return modelValue;
        }

        /// <summary>
        /// Copies six boolean flags one to one. A flag added to either type must be added here and
        /// in ToModel below, or it is silently left false on the other side.
        /// </summary>
        public static CollaborationCapabilities ToProto(this SeldaNix.MediaClient.DTOs.CollaborationCapabilities value)
        {
            if (value == null)
            {
                return null;
            }

            CollaborationCapabilities protoValue =
                new CollaborationCapabilities
                {
                    CanShareDesktop = value.CanShareDesktop,
                    CanShareSystemAudio = value.CanShareSystemAudio,
                    CanShareVideoClip = value.CanShareVideoClip,
                    CanShareApplications = value.CanShareApplications,
                    CanShareWindows = value.CanShareWindows,
                    CanRemoteDesktopControl = value.CanRemoteDesktopControl
                };

            return protoValue;
        }

        /// <summary>
        /// Inverse of the ToProto above, with the same six flags in the same order.
        /// </summary>
        public static SeldaNix.MediaClient.DTOs.CollaborationCapabilities ToModel(this CollaborationCapabilities value)
        {
            if (value == null)
            {
                return null;
            }

            SeldaNix.MediaClient.DTOs.CollaborationCapabilities modelValue =
                new SeldaNix.MediaClient.DTOs.CollaborationCapabilities()
                {
                    CanShareDesktop = value.CanShareDesktop,
                    CanShareSystemAudio = value.CanShareSystemAudio,
                    CanShareVideoClip = value.CanShareVideoClip,
                    CanShareApplications = value.CanShareApplications,
                    CanShareWindows = value.CanShareWindows,
                    CanRemoteDesktopControl = value.CanRemoteDesktopControl
                };

            return modelValue;
        }

        /// <summary>
        /// Both nested capability objects go through the overloads above, which return null for
        /// null. A model missing either part therefore yields a message with that field left empty
        /// instead of a message with defaulted flags.
        /// </summary>
        public static MediaClientCapabilities ToProto(this SeldaNix.MediaClient.DTOs.MediaClientCapabilities value)
        {
            if (value == null)
            {
                return null;
            }

            MediaClientCapabilities protoValue = new MediaClientCapabilities
            {
                MediaSessionCapabilities = ToProto(value.MediaSessionCapabilities),

                CollaborationCapabilities = ToProto(value.CollaborationCapabilities)
            };

            return protoValue;
        }

        /// <summary>
        /// Calls the ToModel overloads above, chosen by the static type of each message property,
        /// so null nested messages stay null in the model.
        /// </summary>
        public static SeldaNix.MediaClient.DTOs.MediaClientCapabilities ToModel(this MediaClientCapabilities value)
        {
            if (value == null)
            {
                return null;
            }

            SeldaNix.MediaClient.DTOs.MediaClientCapabilities modelValue =
                new SeldaNix.MediaClient.DTOs.MediaClientCapabilities()
                {
                    MediaSessionCapabilities = ToModel(value.MediaSessionCapabilities),

                    CollaborationCapabilities = ToModel(value.CollaborationCapabilities)
                };

            return modelValue;
        }

        /// <summary>
        /// Sends the initialization result together with the capabilities reported at that point.
        /// The capabilities are converted by the MediaClientCapabilities overload above.
        /// </summary>
        public static MediaClientInitializedEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaClientInitializedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaClientInitializedEventArgs()
            {
                Result = ResultAdapter.ToProto(value.Result),
                MediaClientCapabilities = ToProto(value.MediaClientCapabilities)
            };
        }

        /// <summary>
        /// The result goes through the constructor and the capabilities through the initializer, so
        /// the capabilities are assigned after the constructor has run.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaClientInitializedEventArgs ToModel(this MediaClientInitializedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaClientInitializedEventArgs(ResultAdapter.ToModel(value.Result))
            {
                MediaClientCapabilities = ToModel(value.MediaClientCapabilities)
            };
        }

        /// <summary>
        /// Sends the settings the client is initializing with, converted by
        /// MediaClientModelsAdapter.
        /// </summary>
        public static MediaClientInitializingEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaClientInitializingEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaClientInitializingEventArgs()
            {
                Settings = MediaClientModelsAdapter.ToProto(value.Settings),
            };
        }

        /// <summary>
        /// Inverse of the ToProto above. Settings are set through the initializer.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaClientInitializingEventArgs ToModel(this MediaClientInitializingEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaClientInitializingEventArgs()
            {
                Settings = MediaClientModelsAdapter.ToModel(value.Settings),
            };
        }

        /// <summary>
        /// Sends both the previous and the new client state, so the receiver can see the transition
        /// and not just the result.
        /// </summary>
        public static MediaClientStateChangedEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaClientStateChangedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaClientStateChangedEventArgs()
            {
                OldValue = EnumAdapter.ToProto(value.OldValue),

                NewValue = EnumAdapter.ToProto(value.NewValue),
            };
        }

        /// <summary>
        /// Inverse of the ToProto above. Both states are translated back by EnumAdapter.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaClientStateChangedEventArgs ToModel(this MediaClientStateChangedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaClientStateChangedEventArgs()
            {
                OldValue = EnumAdapter.ToModel(value.OldValue),

                NewValue = EnumAdapter.ToModel(value.NewValue),
            };
        }

        /// <summary>
        /// Sends the set of degradation names as a repeated string field.
        /// </summary>
        public static MediaDegradationEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaDegradationEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            MediaDegradationEventArgs protoValue = new MediaDegradationEventArgs();

            // CollectionAdapter copies each degradation into the message's existing repeated field
            // and passes each one through Safe() first. No entries are filtered on this side.
            CollectionAdapter.ModelToProto(value.Degradations, protoValue.Degradations, model => model.Safe());

            return protoValue;
        }

        /// <summary>
        /// Rebuilds the degradation set before creating the event, because the model event takes
        /// the set through its constructor.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaDegradationEventArgs ToModel(this MediaDegradationEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            SeldaNix.MediaClient.DTOs.MediaDegradationSet degradations = new SeldaNix.MediaClient.DTOs.MediaDegradationSet();

            // Blank entries are dropped on the way in. For a message holding "a", "", "  " and
            // "b", only "a" and "b" are added, since IsNullOrWhiteSpace rejects the empty and the
            // space-only entries.
            foreach (var item in value.Degradations.ToList().Where(item => !string.IsNullOrWhiteSpace(item)))
            {
                degradations.Add(item);
            }

            return new SeldaNix.MediaClient.Events.MediaDegradationEventArgs(degradations);
        }

        /// <summary>
        /// Device id and name go through Safe() in both directions, while the device type, attach
        /// result and attach error are enum translations.
        /// </summary>
        public static MediaDeviceAttachedEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaDeviceAttachedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaDeviceAttachedEventArgs()
            {
                DeviceType = EnumAdapter.ToProto(value.DeviceType),

                DeviceId = value.DeviceId.Safe(),

                DeviceName = value.DeviceName.Safe(),

                DeviceAttachResult = EnumAdapter.ToProto(value.DeviceAttachResult),

                DeviceAttachError = EnumAdapter.ToProto(value.DeviceAttachError),
            };
        }

        /// <summary>
        /// Inverse of the ToProto above, with the same Safe() treatment of both strings.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaDeviceAttachedEventArgs ToModel(this MediaDeviceAttachedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaDeviceAttachedEventArgs()
            {
                DeviceType = EnumAdapter.ToModel(value.DeviceType),

                DeviceId = value.DeviceId.Safe(),

                DeviceName = value.DeviceName.Safe(),

                DeviceAttachResult = EnumAdapter.ToModel(value.DeviceAttachResult),

                DeviceAttachError = EnumAdapter.ToModel(value.DeviceAttachError),
            };
        }

        /// <summary>
        /// Reports a device failure: which device it was and the error, as an enum translated by
        /// EnumAdapter.
        /// </summary>
        public static MediaDeviceErrorEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaDeviceErrorEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaDeviceErrorEventArgs()
            {
                DeviceType = EnumAdapter.ToProto(value.DeviceType),

                DeviceId = value.DeviceId.Safe(),

                DeviceName = value.DeviceName.Safe(),

                DeviceError = EnumAdapter.ToProto(value.DeviceError),
            };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaDeviceErrorEventArgs ToModel(this MediaDeviceErrorEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaDeviceErrorEventArgs()
            {
                DeviceType = EnumAdapter.ToModel(value.DeviceType),

                DeviceId = value.DeviceId.Safe(),

                DeviceName = value.DeviceName.Safe(),

                DeviceError = EnumAdapter.ToModel(value.DeviceError),
            };
        }

        /// <summary>
        /// Sends the enumerated devices and any enumeration error. As with content share events,
        /// only the exception's message travels, as an empty string when there is none.
        /// </summary>
        public static MediaDeviceEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaDeviceEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaDeviceEventArgs()
            {
                Devices = MediaClientModelsAdapter.ToProto(value.Devices),

                // Error happens during enumerating device
                Error = value.Error != null ? value.Error.Message.Safe() : string.Empty,
            };
        }

        /// <summary>
        /// Devices are converted by MediaClientModelsAdapter.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaDeviceEventArgs ToModel(this MediaDeviceEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            // A non-empty error string becomes a new InvalidOperationException, so a handler
            // cannot rely on the exception type the sender saw.
            return new SeldaNix.MediaClient.Events.MediaDeviceEventArgs()
            {
                Devices = MediaClientModelsAdapter.ToModel(value.Devices),

                // Error happens during enumerating device.
                Error = !string.IsNullOrEmpty(value.Error) ? new InvalidOperationException(value.Error) : default(Exception),
            };
        }

        /// <summary>
        /// Carries no data in either direction. Only whether the event exists is kept.
        /// </summary>
        public static MediaFailedEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaFailedEventArgs value)
        {
            if (value != null)
            {
                return new MediaFailedEventArgs();
            }

            return null;
        }

        /// <summary>
        /// Same reversed null check as the deinitializing event, with the same result: an empty
        /// event for a non-null message, and null otherwise.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaFailedEventArgs ToModel(this MediaFailedEventArgs value)
        {
            if (value != null)
            {
                return new SeldaNix.MediaClient.Events.MediaFailedEventArgs();
            }

            return null;
        }

        /// <summary>
        /// Sends only the kind of media that was lost, as an enum translation.
        /// </summary>
        public static MediaLostEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaLostEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaLostEventArgs()
            {
                EventType = EnumAdapter.ToProto(value.EventType),
            };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaLostEventArgs ToModel(this MediaLostEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaLostEventArgs()
            {
                EventType = EnumAdapter.ToModel(value.EventType),
            };
        }

        /// <summary>
        /// Sends only the kind of media that recovered. It mirrors the media lost pair.
        /// </summary>
        public static MediaRecoveredEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaRecoveredEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaRecoveredEventArgs()
            {
                EventType = EnumAdapter.ToProto(value.EventType),
            };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaRecoveredEventArgs ToModel(this MediaRecoveredEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaRecoveredEventArgs()
            {
                EventType = EnumAdapter.ToModel(value.EventType),
            };
        }

        /// <summary>
        /// Three parts travel: the result, the settings the session used and the resulting session
        /// info, each converted by its own adapter.
        /// </summary>
        public static MediaSessionConnectedEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaSessionConnectedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaSessionConnectedEventArgs()
            {
                Result = ResultAdapter.ToProto(value.Result),

                Settings = MediaClientModelsAdapter.ToProto(value.Settings),

                SessionInfo = MediaClientModelsAdapter.ToProto(value.SessionInfo),
            };
        }

        /// <summary>
        /// Named arguments tie each converted value to its constructor parameter, so a change in
        /// the constructor's parameter order cannot misplace them.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaSessionConnectedEventArgs ToModel(this MediaSessionConnectedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaSessionConnectedEventArgs(
                result: ResultAdapter.ToModel(value.Result),

                settings: MediaClientModelsAdapter.ToModel(value.Settings),

                info: MediaClientModelsAdapter.ToModel(value.SessionInfo));
        }

        /// <summary>
        /// Sends only the settings the session is connecting with.
        /// </summary>
        public static MediaSessionConnectingEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaSessionConnectingEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaSessionConnectingEventArgs()
            {
                Settings = MediaClientModelsAdapter.ToProto(value.Settings),
            };
        }

        /// <summary>
        /// The converted settings are passed to the model constructor by name.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaSessionConnectingEventArgs ToModel(this MediaSessionConnectingEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaSessionConnectingEventArgs(
                settings: MediaClientModelsAdapter.ToModel(value.Settings));
        }

        /// <summary>
        /// Sends the disconnect details along with the result of the disconnect.
        /// </summary>
        public static MediaSessionDisconnectedEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaSessionDisconnectedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaSessionDisconnectedEventArgs()
            {
                DisconnectInfo = MediaClientModelsAdapter.ToProto(value.DisconnectInfo),

                Result = ResultAdapter.ToProto(value.Result),
            };
        }

        /// <summary>
        /// The message lists the disconnect info before the result, while this call passes the
        /// result first. The named arguments keep each value matched to its parameter.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaSessionDisconnectedEventArgs ToModel(this MediaSessionDisconnectedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaSessionDisconnectedEventArgs(
                result: ResultAdapter.ToModel(value.Result),

                disconnectInfo: MediaClientModelsAdapter.ToModel(value.DisconnectInfo));
        }

        /// <summary>
        /// Sends the info of the session being torn down.
        /// </summary>
        public static MediaSessionDisconnectingEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaSessionDisconnectingEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaSessionDisconnectingEventArgs()
            {
                SessionInfo = MediaClientModelsAdapter.ToProto(value.SessionInfo),
            };
        }

        /// <summary>
        /// The message's SessionInfo becomes the model constructor's mediaSessionInfo argument.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaSessionDisconnectingEventArgs ToModel(this MediaSessionDisconnectingEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaSessionDisconnectingEventArgs(
                mediaSessionInfo: MediaClientModelsAdapter.ToModel(value.SessionInfo));
        }

        /// <summary>
        /// Sends both the previous and the new session state.
        /// </summary>
        public static MediaSessionStateChangedEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaSessionStateChangedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaSessionStateChangedEventArgs()
            {
                OldValue = EnumAdapter.ToProto(value.OldValue),

                NewValue = EnumAdapter.ToProto(value.NewValue),
            };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaSessionStateChangedEventArgs ToModel(this MediaSessionStateChangedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.MediaSessionStateChangedEventArgs()
            {
                OldValue = EnumAdapter.ToModel(value.OldValue),

                NewValue = EnumAdapter.ToModel(value.NewValue),
            };
        }

        /// <summary>
        /// Statistics are converted even when HasError is set. The receiving ToModel ignores them
        /// in that case, so they travel without being used.
        /// </summary>
        public static MediaSessionStatisticsEventArgs ToProto(this SeldaNix.MediaClient.Events.MediaSessionStatisticsEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new MediaSessionStatisticsEventArgs()
            {
                SequenceNumber = value.SequenceNumber,

                HasError = value.HasError,

                Statistics = MediaClientModelsAdapter.ToProto(value.Statistics),
            };
        }

        /// <summary>
        /// Chooses between the model's two constructors according to the error flag.
        /// </summary>
        public static SeldaNix.MediaClient.Events.MediaSessionStatisticsEventArgs ToModel(this MediaSessionStatisticsEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            // With HasError true, only the flag and sequence number are kept, and any statistics
            // in the message are discarded. With HasError false, the statistics are converted and
            // passed without the flag. For example, HasError false with SequenceNumber 7 builds
            // the statistics form carrying 7.
            return value.HasError
                ? new SeldaNix.MediaClient.Events.MediaSessionStatisticsEventArgs(value.HasError, value.SequenceNumber)
                : new SeldaNix.MediaClient.Events.MediaSessionStatisticsEventArgs(MediaClientModelsAdapter.ToModel(value.Statistics), value.SequenceNumber);
        }

        /// <summary>
        /// Copies whether remote audio is enabled. An unset flag reads as false.
        /// </summary>
        public static RemoteAudioEventArgs ToProto(this SeldaNix.MediaClient.Events.RemoteAudioEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new RemoteAudioEventArgs()
            {
                Enabled = value.Enabled,
            };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.RemoteAudioEventArgs ToModel(this RemoteAudioEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.RemoteAudioEventArgs()
            {
                Enabled = value.Enabled,
            };
        }

        /// <summary>
        /// Copies whether remote video is enabled. It mirrors the remote audio pair.
        /// </summary>
        public static RemoteVideoEventArgs ToProto(this SeldaNix.MediaClient.Events.RemoteVideoEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new RemoteVideoEventArgs()
            {
                Enabled = value.Enabled,
            };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.RemoteVideoEventArgs ToModel(this RemoteVideoEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.RemoteVideoEventArgs()
            {
                Enabled = value.Enabled,
            };
        }

        /// <summary>
        /// Sends the capture details, converted by MediaClientModelsAdapter.
        /// </summary>
        public static VideoCaptureEventArgs ToProto(this SeldaNix.MediaClient.Events.VideoCaptureEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new VideoCaptureEventArgs()
            {
                CaptureInfo = MediaClientModelsAdapter.ToProto(value.CaptureInfo),
            };
        }

        /// <summary>
        /// The converted capture info is passed to the model constructor by name.
        /// </summary>
        public static SeldaNix.MediaClient.Events.VideoCaptureEventArgs ToModel(this VideoCaptureEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.VideoCaptureEventArgs(
                captureInfo: MediaClientModelsAdapter.ToModel(value.CaptureInfo));
        }

        /// <summary>
        /// Sends the new quality index and the reason for the change, both as enum translations.
        /// </summary>
        public static VideoQualityIndexChangedEventArgs ToProto(this SeldaNix.MediaClient.Events.VideoQualityIndexChangedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new VideoQualityIndexChangedEventArgs()
            {
                NewValue = EnumAdapter.ToProto(value.NewValue),

                Reason = EnumAdapter.ToProto(value.Reason),
            };
        }

        /// <summary>
        /// The null check is reversed like the deinitializing event, and the model is built through
        /// its constructor with the new value first and the reason second.
        /// </summary>
        public static SeldaNix.MediaClient.Events.VideoQualityIndexChangedEventArgs ToModel(this VideoQualityIndexChangedEventArgs value)
        {
            if (value != null)
            {
                return new SeldaNix.MediaClient.Events.VideoQualityIndexChangedEventArgs(
                    EnumAdapter.ToModel(value.NewValue), EnumAdapter.ToModel(value.Reason));
            }

            return null;
        }

        /// <summary>
        /// The model calls this field LimitReason and the message calls it Reason. This pair is the
        /// only place that links the two names.
        /// </summary>
        public static VideoResourcesLimitedEventArgs ToProto(this SeldaNix.MediaClient.Events.VideoResourcesLimitedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new VideoResourcesLimitedEventArgs()
            {
                Reason = EnumAdapter.ToProto(value.LimitReason),
            };
        }

        /// <summary>
        /// Inverse of the ToProto above, writing the message's Reason back into LimitReason.
        /// </summary>
        public static SeldaNix.MediaClient.Events.VideoResourcesLimitedEventArgs ToModel(this VideoResourcesLimitedEventArgs value)
        {
            if (value == null)
            {
                return null;
            }

            return new SeldaNix.MediaClient.Events.VideoResourcesLimitedEventArgs()
            {
                LimitReason = EnumAdapter.ToModel(value.Reason),
            };
        }

        /// <summary>
        /// The conditional expression behaves like the explicit null checks elsewhere, because
        /// default for this reference type is null. Data is assigned directly.
        /// </summary>
        public static AnalyticsDataEventArgs ToProto(this SeldaNix.MediaClient.Events.AnalyticsDataEventArgs value)
        {
            return value == null
                ? default
                : new AnalyticsDataEventArgs()
                {
                    Data = value.Data
                };
        }

        /// <summary>
        /// Inverse of the ToProto above, with the same direct assignment of Data.
        /// </summary>
        public static SeldaNix.MediaClient.Events.AnalyticsDataEventArgs ToModel(this AnalyticsDataEventArgs value)
        {
            return value == null
                ? default
                : new SeldaNix.MediaClient.Events.AnalyticsDataEventArgs()
                {
                    Data = value.Data
                };
        }

        /// <summary>
        /// Same shape as the analytics pair: the payload is assigned directly in both directions.
        /// </summary>
        public static AudioConferenceEventArgs ToProto(this SeldaNix.MediaClient.Events.AudioConferenceEventArgs value)
        {
            return value == null
                ? default
                : new AudioConferenceEventArgs()
                {
                    Data = value.Data
                };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.AudioConferenceEventArgs ToModel(this AudioConferenceEventArgs value)
        {
            return value == null
                ? default
                : new SeldaNix.MediaClient.Events.AudioConferenceEventArgs()
                {
                    Data = value.Data
                };
        }
        
        /// <summary>
        /// Identifies the closed video share session by caller and call id, each passed through
        /// Safe().
        /// </summary>
        public static VideoShareSessionCloseEventArgs ToProto(this SeldaNix.MediaClient.Events.VideoShareSessionCloseEventArgs value)
        {
            return value == null
                ? default
                : new VideoShareSessionCloseEventArgs()
                {
                    Caller = value.Caller.Safe(),
                    CallGuid = value.CallGuid.Safe()
                };
        }

        /// <summary>
        /// Inverse of the ToProto above, applying Safe() again on the model side.
        /// </summary>
        public static SeldaNix.MediaClient.Events.VideoShareSessionCloseEventArgs ToModel(this VideoShareSessionCloseEventArgs value)
        {
            return value == null
                ? default
                : new SeldaNix.MediaClient.Events.VideoShareSessionCloseEventArgs()
                {
                    Caller = value.Caller.Safe(),
                    CallGuid = value.CallGuid.Safe()
                };
        }

        /// <summary>
        /// The URIs are sent as text through FromUri and rebuilt by ToUri in ToModel. The remaining
        /// identifiers are copied or passed through Safe().
        /// </summary>
        public static VideoShareSessionOpenEventArgs ToProto(this SeldaNix.MediaClient.Events.VideoShareSessionOpenEventArgs value)
        {
            if (value == null)
            {
                return default;
            }

            var result = new VideoShareSessionOpenEventArgs()
            {
                HdsUrl = value.HdsUrl.FromUri(),
                HlsUrl = value.HlsUrl.FromUri(),
                ContentId = value.ContentId,
                Caller = value.Caller.Safe(),
                CallGuidInternal = value.CallGuidInternal.Safe(),
                CallGuid = value.CallGuid.Safe()
            };

            // The message's VideoFiles repeated field already exists, so CollectionAdapter fills
            // it in place and converts each item with its own ToProto extension. The lambda's
            // parameter name has no effect, because the overload follows the item's static type.
            CollectionAdapter.ModelToProto(value.VideoFiles, result.VideoFiles, proto => proto.ToProto());
            
            return result;
        }

        /// <summary>
        /// Rebuilds the open session, turning the URL strings back into Uri values through ToUri.
        /// </summary>
        public static SeldaNix.MediaClient.Events.VideoShareSessionOpenEventArgs ToModel(this VideoShareSessionOpenEventArgs value)
        {
            if (value == null)
            {
                return default;
            }

            // A new empty list is assigned to VideoFiles first, because
            // CollectionAdapter.ProtoToModel is given the target collection to fill rather than
            // returning one.
            var result = new SeldaNix.MediaClient.Events.VideoShareSessionOpenEventArgs()
            {
                HdsUrl = value.HdsUrl.ToUri(),
                HlsUrl = value.HlsUrl.ToUri(),
                ContentId = value.ContentId,
                Caller = value.Caller.Safe(),
                CallGuidInternal = value.CallGuidInternal.Safe(),
                CallGuid = value.CallGuid.Safe(),
                VideoFiles = new System.Collections.Generic.List<SeldaNix.MediaClient.DTOs.VideoFileInfo>()
            };
            
            CollectionAdapter.ProtoToModel(value.VideoFiles, result.VideoFiles, model => model.ToModel());

            return result;
        }

        /// <summary>
        /// Sends the playback position with the caller and call id. Position is copied without
        /// conversion.
        /// </summary>
        public static VideoShareSessionPlayEventArgs ToProto(this SeldaNix.MediaClient.Events.VideoShareSessionPlayEventArgs value)
        {
            return value == null
                ? default
                : new VideoShareSessionPlayEventArgs()
                {
                    Caller = value.Caller.Safe(),
                    CallGuid = value.CallGuid.Safe(),
                    Position = value.Position
                };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.VideoShareSessionPlayEventArgs ToModel(this VideoShareSessionPlayEventArgs value)
        {
            return value == null
                ? default
                : new SeldaNix.MediaClient.Events.VideoShareSessionPlayEventArgs()
                {
                    Caller = value.Caller.Safe(),
                    CallGuid = value.CallGuid.Safe(),
                    Position = value.Position
                };
        }

        /// <summary>
        /// Same fields as the play event: the caller and call id through Safe(), and the position
        /// copied as is.
        /// </summary>
        public static VideoShareSessionPauseEventArgs ToProto(this SeldaNix.MediaClient.Events.VideoShareSessionPauseEventArgs value)
        {
            return value == null
                ? default
                : new VideoShareSessionPauseEventArgs()
                {
                    Caller = value.Caller.Safe(),
                    CallGuid = value.CallGuid.Safe(),
                    Position = value.Position
                };
        }

        /// <summary>
        /// Inverse of the ToProto above.
        /// </summary>
        public static SeldaNix.MediaClient.Events.VideoShareSessionPauseEventArgs ToModel(this VideoShareSessionPauseEventArgs value)
        {
            return value == null
                ? default
                : new SeldaNix.MediaClient.Events.VideoShareSessionPauseEventArgs()
                {
                    Caller = value.Caller.Safe(),
                    CallGuid = value.CallGuid.Safe(),
                    Position = value.Position
                };
        }
    }
}
