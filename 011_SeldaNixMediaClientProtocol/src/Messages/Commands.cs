using System;
using System.Linq;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Extensions;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    /// <summary>
    /// Requests that the merging engine remove a given video window from the scene.
    /// </summary>
    [Message(MessageType = MessageType.RemoveVideoViewCommand)]
    public class RemoveVideoViewCommand : Packet.Message<Protobuf.RemoveVideoViewCommand>
    {
        /// <summary>
        /// The video window to remove from the scene.  This uses the same DTO as the RegisterVideoViewCommand.
        /// For many platforms, the client can simply pass the same data as that command.  It must simply maintain
        /// a mapping of its window handle to an associated client ID value.
        /// </summary>
        public SeldaNix.MediaClient.DTOs.VideoView VideoView { get; set; }

        /// <summary>
        /// Converts the window to its wire form; VideoView is dereferenced through ToProto, so it
        /// should be set before sending.
        /// </summary>
        public override Protobuf.RemoveVideoViewCommand MessageToProto()
        {
            return new Protobuf.RemoveVideoViewCommand
            {
                VideoView = VideoView.ToProto()
            };
        }

        /// <summary>
        /// Fills this command from a received proto; a null proto is rejected by AssertNotNull
        /// before any field is read.
        /// </summary>
        public override void ProtoToMessage(Protobuf.RemoveVideoViewCommand proto)
        {
            AssertNotNull(proto, nameof(proto));

            // The window is replaced wholesale, so any earlier value on this instance is lost.
            this.VideoView = proto.VideoView.ToModel();
        }
    }

    /// <summary>
    /// Requests that the merging engine update the geometry for a previously registered video view window.
    /// </summary>
    [Message(MessageType = MessageType.UpdateVideoViewCommand)]
    public class UpdateVideoViewCommand : Packet.Message<Protobuf.UpdateVideoViewCommand>
    {
        /// <summary>
        /// The video window whose geometry is updated.  This uses the same DTO as the RegisterVideoViewCommand.
        /// For many platforms, the client can simply pass the same data as that command.  It must simply maintain
        /// a mapping of its window handle to an associated client ID value.
        /// </summary>
        public VideoView VideoView { get; set; }

        /// <summary>
        /// Contains the new geometric information associated with the specified video view.
        /// </summary>
        public VideoViewGeometry VideoViewGeometry { get; set; }

        /// <summary>
        /// Both the window and its new geometry go into one message, so the receiver can match the
        /// geometry to the window it was registered with.
        /// </summary>
        public override Protobuf.UpdateVideoViewCommand MessageToProto()
        {
            return new Protobuf.UpdateVideoViewCommand
            {
                VideoView = VideoView.ToProto(),
                VideoViewGeometry = VideoViewGeometry.ToProto()
            };
        }

        /// <summary>
        /// Restores both fields from the received proto after the null check, so a reused instance
        /// never keeps a stale geometry.
        /// </summary>
        public override void ProtoToMessage(Protobuf.UpdateVideoViewCommand proto)
        {
            AssertNotNull(proto, nameof(proto));

            this.VideoView = proto.VideoView.ToModel();
            this.VideoViewGeometry = proto.VideoViewGeometry.ToModel();
        }
    }


    /// <summary>
    /// Sent when the location of the HWND associated with HDX-Remote has been changed.
    /// </summary>
    [Message(MessageType = MessageType.ICAWindowChangedEvent)]
    public class ICAWindowChangedEvent : Packet.Message<Protobuf.ICAWindowChangedEvent>
    {
        /// <summary>
        /// The window handle associated with HDX-Remote.
        /// </summary>
        public IntPtr WindowHandle { get; set; }

        /// <summary>
        /// Provides the geometric information associated with the window.
        /// </summary>
        public SeldaNix.MediaClient.DTOs.ICAWindowGeometry WindowGeometry { get; set; }

        public override Protobuf.ICAWindowChangedEvent MessageToProto()
        {
            // The handle is narrowed to 32 bits with ToInt32, which throws OverflowException in a
            // 64-bit process if the handle value does not fit.
            return new Protobuf.ICAWindowChangedEvent
            {
                WindowHandle = WindowHandle.ToInt32(),
                WindowGeometry = WindowGeometry.ToProto()
            };
        }

        public override void ProtoToMessage(Protobuf.ICAWindowChangedEvent proto)
        {
            AssertNotNull(proto, nameof(proto));

            // The handle is rebuilt from the 32-bit wire value, so only the low 32 bits that were
            // sent can come back.
            this.WindowHandle = new IntPtr(proto.WindowHandle);
            this.WindowGeometry = proto.WindowGeometry.ToModel();
        }
    }
}
