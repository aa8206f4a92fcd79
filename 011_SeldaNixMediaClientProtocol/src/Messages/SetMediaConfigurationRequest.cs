/*
 * Holds the media configuration exchange: a request that carries MediaConfigSettings, its
 * response, and a reset request with no payload. Both ProtoToMessage methods here test the proto
 * with the IsNull extension and throw ArgumentNullException themselves. The response implements
 * IResponse by reading Success, Message and Exception from its Result, and it sends a separate
 * Handled flag alongside.
 */
using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Extensions;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.SetMediaConfigurationRequest)]
    public class SetMediaConfigurationRequest : Message<Protobuf.SetMediaConfigurationRequest>
    {
        public MediaConfigSettings MediaConfigSettings { get; set; }

        public override string ToString()
        {
            // String concatenation turns a null MediaConfigSettings into empty text, so the result
            // is SetMediaConfigurationRequest[MediaConfigSettings = ] and no exception is thrown.
            return GetType().Name + "[MediaConfigSettings = " + this.MediaConfigSettings + "]";
        }

        public override Protobuf.SetMediaConfigurationRequest MessageToProto()
        {
            return new Protobuf.SetMediaConfigurationRequest
            {
                MediaConfigSettings = MediaClientModelsAdapter.ToProto(this.MediaConfigSettings)
            };
        }

        public override void ProtoToMessage(Protobuf.SetMediaConfigurationRequest proto)
        {
            if (proto.IsNull())
            {
                throw new ArgumentNullException(nameof(proto));
            }

            this.MediaConfigSettings = MediaClientModelsAdapter.ToModel(proto.MediaConfigSettings);
        }
    }

    /// <summary>
    /// This message serves as a simple acknowledgment to the client whether or not the media stream configuration
    /// was handled.
    /// </summary>
    [Message(MessageType = MessageType.SetMediaConfigurationResponse)]
    public class SetMediaConfigurationResponse : Message<Protobuf.SetMediaConfigurationResponse>, IResponse
    {
        public bool Success
        {
            get
            {
                // If Result was never set, the response reports failure; Message and Exception
                // below return null in that case.
                return this.Result?.Success ?? false;
            }
        }

        public string Message
        {
            get
            {
                return this.Result?.Message;
            }
        }

        public Exception Exception
        {
            get
            {
                return this.Result?.Exception;
            }
        }

        /// <summary>
        /// Source for the three IResponse getters above; callers and ProtoToMessage both assign it.
        /// </summary>
        public Result Result { get; set; }

        /// <summary>
        /// Stored apart from Result and written to the proto as its own field, so Handled and
        /// Success can differ.
        /// </summary>
        public bool Handled { get; set; }

        public override Protobuf.SetMediaConfigurationResponse MessageToProto()
        {
            return new Protobuf.SetMediaConfigurationResponse
            {
                Result  = ResultAdapter.ToProto(this.Result),
                Handled = this.Handled
            };
        }

        public override void ProtoToMessage(Protobuf.SetMediaConfigurationResponse proto)
        {
            if (proto.IsNull())
            {
                throw new ArgumentNullException(nameof(proto));
            }

            this.Result     = ResultAdapter.ToModel(proto.Result);
            this.Handled    = proto.Handled;
        }
    }

    /// <summary>
    /// Has no payload; only its MessageType distinguishes it.
    /// </summary>
    [Message(MessageType = MessageType.ResetMediaConfigurationRequest)]
    public class ResetMediaConfigurationRequest : EmptyMessage<Protobuf.ResetMediaConfigurationRequest>
    {
    }
}
