/*
 * Extension methods translate three transfer types, DataTransmitSettings, DataChunkSettings and
 * DataChunk, between the SeldaNix.MediaClient.DTOs models and their Protocol.Protobuf
 * counterparts, with one ToProto and one ToModel for each type. Each returns null for a null input
 * and otherwise builds a new object field by field, passing every string through Safe. The
 * DataChunkSettings converters hand their chunk list to CollectionAdapter, which calls the
 * DataChunk ToProto or ToModel below for each element. A settings object and all its chunks are
 * therefore converted in one call, and chunk order is kept.
 */
using System.Collections.Generic;
using System.Linq;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Extensions;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Adapters
{
    internal static class LoggingServiceAdapter
    {
        /// <summary>
        /// Conversion from DTOs.DataTransmitSettings to Protobuf.DataTransmitSettings
        /// </summary>
        /// <param name="value">The model object.</param>
        /// <returns></returns>
        public static Protocol.Protobuf.DataTransmitSettings ToProto(this SeldaNix.MediaClient.DTOs.DataTransmitSettings value)
        {
            var protoObject = value == null ? null :
                new Protobuf.DataTransmitSettings
                {
                    ClientId = value.ClientId.Safe(),
                    MaxSize = value.MaxSize,
                    MaxChunkSize = value.MaxChunkSize,
                };
            return protoObject;
        }

        /// <summary>
        /// Conversion from Protobuf.DataTransmitSettings to DTOs.DataTransmitSettings
        /// </summary>
        /// <param name="value">The protocol object.</param>
        /// <returns></returns>
        public static SeldaNix.MediaClient.DTOs.DataTransmitSettings ToModel(this Protocol.Protobuf.DataTransmitSettings value)
        {
            if (value == null)
            {
                return null;
            }

            var model = new SeldaNix.MediaClient.DTOs.DataTransmitSettings
            {
                ClientId = value.ClientId.Safe(),
                MaxSize = value.MaxSize,
                MaxChunkSize = value.MaxChunkSize
            };

            return model;
        }

        /// <summary>
        /// Conversion from DTOs.DataChunkSettings to Protobuf.DataChunkSettings
        /// </summary>
        /// <param name="value">The model object.</param>
        /// <returns></returns>
        public static Protocol.Protobuf.DataChunkSettings ToProto(this SeldaNix.MediaClient.DTOs.DataChunkSettings value)
        {
            if (value == null)
            {
                return null;
            }
            Protocol.Protobuf.DataChunkSettings chunks = new Protobuf.DataChunkSettings
            {
                LastChunk = value.LastChunk,
                HostName = value.HostName.Safe()
            };

            // chunks.DataChunk starts empty on the newly built message, so after this call it
            // holds one proto chunk per model chunk, in the same order. If value.DataChunk is
            // null, CollectionAdapter copies nothing and the repeated field stays empty.
            CollectionAdapter.ModelToProto<SeldaNix.MediaClient.DTOs.DataChunk, Protocol.Protobuf.DataChunk>(
                value.DataChunk, chunks.DataChunk, (m) =>
                {
                    // Each element goes through the DataChunk ToProto overload defined further
                    // down in this class.
                    return m.ToProto();
                });

            return chunks;
        }

        /// <summary>
        /// Conversion from Protobuf.DataChunkSettings to DTOs.DataChunkSettings
        /// </summary>
        /// <param name="value">The proto object.</param>
        /// <returns></returns>
        public static SeldaNix.MediaClient.DTOs.DataChunkSettings ToModel(this Protocol.Protobuf.DataChunkSettings value)
        {
            if (value == null)
            {
                return null;
            }

            // The list is created here and filled before the settings object is built. As a
            // result, DataChunk on the returned model is never null; it is only empty when the
            // message carries no chunks.
            var dataChunkList = new List<SeldaNix.MediaClient.DTOs.DataChunk>();
            CollectionAdapter.ProtoToModel<Protocol.Protobuf.DataChunk, SeldaNix.MediaClient.DTOs.DataChunk>(
                value.DataChunk, dataChunkList, (proto) =>
                {
                    return proto.ToModel();
                });

            // LastChunk and HostName are copied alongside the converted list, and HostName goes
            // through Safe like the other strings in this class.
            var settings = new SeldaNix.MediaClient.DTOs.DataChunkSettings
            {
                LastChunk = value.LastChunk,
                DataChunk = dataChunkList,
                HostName = value.HostName.Safe()
            };
            return settings;
        }

        /// <summary>
        /// Conversion from DTOs.DataChunk to Protobuf.DataChunk
        /// </summary>
        /// <param name="value">The model object.</param>
        /// <returns></returns>
        public static Protocol.Protobuf.DataChunk ToProto(this SeldaNix.MediaClient.DTOs.DataChunk value)
        {
            if (value == null)
            {
                return null;
            }

            // Data must be non-null, because ToArray on it throws otherwise. ByteString.CopyFrom
            // copies the bytes, so later changes to the model's buffer do not reach the message.
            var chunk = new Protocol.Protobuf.DataChunk
            {
                Name = value.Name.Safe(),
                MimeType = value.MimeType.Safe(),
                Position = value.Position,
                CheckSum = value.CheckSum,
                Deleted = value.Deleted,
                Data = ByteString.CopyFrom(value.Data.ToArray())
            };
            return chunk;
        }


        /// <summary>
        /// Conversion from Protobuf.DataChunk to DTOs.DataChunk
        /// </summary>
        /// <param name="value">The proto object.</param>
        /// <returns></returns>
        public static SeldaNix.MediaClient.DTOs.DataChunk ToModel(this Protocol.Protobuf.DataChunk value)
        {
            if (value == null)
            {
                return null;
            }

            // ToByteArray returns a fresh copy of the ByteString's bytes, so the model owns its
            // own array and may change it without touching the message.
            var model = new SeldaNix.MediaClient.DTOs.DataChunk
            {
                Name = value.Name.Safe(),
                MimeType = value.MimeType.Safe(),
                Position = value.Position,
                CheckSum = value.CheckSum,
                Deleted = value.Deleted,
                Data = value.Data.ToByteArray()
            };
            return model;
        }
    }
}
