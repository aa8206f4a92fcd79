/*
 * Maps version data between the in-memory model and its protobuf messages. It covers the result
 * enum, the record holding schema, protocol and app versions, and each single System.Version. The
 * record converters hand each field to a component converter. An enum value that is not recognized
 * falls back to None in both directions.
 */
using Newtonsoft.Json;
using System;
using Version = global::System.Version;
using VersionModel = global::SeldaNix.MediaClient.Protocol.Versioning.VersionInfo;
using VersionProto = global::SeldaNix.MediaClient.Protocol.Protobuf.VersionInfo;
using ResultModel = global::SeldaNix.MediaClient.Protocol.Versioning.VersionResult;
using ResultProto = global::SeldaNix.MediaClient.Protocol.Protobuf.VersionResult;
using ComponentVersionProto = global::SeldaNix.MediaClient.Protocol.Protobuf.Version;

namespace SeldaNix.MediaClient.Protocol.Adapters
{
    static class VersionAdapter
    {
        /// <summary>
        /// Members are matched by name rather than by casting the number, so the two enums may
        /// number their members differently; any value outside the four listed members maps to
        /// None.
        /// </summary>
        public static ResultProto ToProto(this ResultModel value)
        {
            switch (value)
            {
                case ResultModel.None:
                    return ResultProto.None;
                case ResultModel.Accept:
                    return ResultProto.Accept;
                case ResultModel.Decline:
                    return ResultProto.Decline;
                case ResultModel.Defer:
                    return ResultProto.Defer;
                default:
                    {
                        // None
                        return ResultProto.None;
                    }
            }
        }

        /// <summary>
        /// Mirrors the model-to-proto switch, so a wire value that is not recognized becomes None
        /// instead of passing through as an undefined model value.
        /// </summary>
        public static ResultModel ToModel(this ResultProto value)
        {
            switch (value)
            {
                case ResultProto.None:
                    return ResultModel.None;
                case ResultProto.Accept:
                    return ResultModel.Accept;
                case ResultProto.Decline:
                    return ResultModel.Decline;
                case ResultProto.Defer:
                    return ResultModel.Defer;
                default:
                    {
                        // None
                        return ResultModel.None;
                    }
            }
        }

        /// <summary>
        /// A null record yields null; otherwise each of the three version fields is converted
        /// separately through a ToProto extension.
        /// </summary>
        public static VersionProto ToProto(this VersionModel value)
        {
            if(value == null)
            {
                return null;
            }
            var proto = new VersionProto()
            {
                SchemaVersion = value.SchemaVersion.ToProto(),
                ProtocolVersion = value.ProtocolVersion.ToProto(),
                AppVersion = value.AppVersion.ToProto(),
            };
            return proto;
        }

        public static VersionModel ToModel(this VersionProto value)
        {
            if(value == null)
            {
                return null;
            }

            var model = new VersionModel()
            {
                SchemaVersion = value.SchemaVersion.ToModel(),
                ProtocolVersion = value.ProtocolVersion.ToModel(),
                AppVersion = value.AppVersion.ToModel(),
            };
            return model;
        }

        /// <summary>
        /// System.Version reports -1 for components it was not given, and those -1 values are
        /// copied into the message unchanged; for example new Version(1, 2) becomes Major 1, Minor
        /// 2, Build -1, Revision -1.
        /// </summary>
        public static ComponentVersionProto ToProto(this Version value)
        {
            if(value == null)
            {
                return null;
            }

            var proto = new ComponentVersionProto()
            {
                MajorVersion = value.Major,
                MinorVersion = value.Minor,
                BuildNumber = value.Build,
                RevisionNumber = value.Revision,
            };
            return proto;
        }

        /// <summary>
        /// Rebuilds the Version from the leading components that are non-negative, because the
        /// Version constructors reject negative arguments.
        /// </summary>
        public static Version ToModel(this ComponentVersionProto value)
        {
            if(value == null)
            {
                return null;
            }
            Version model;
            // Tracing the message above: Build is -1, so the first two branches fail and the third
            // builds Version(1, 2), equal to the original. A Revision of 0 or more paired with a
            // negative Build is dropped.
            if(value.MajorVersion >= 0 && value.MinorVersion >= 0 &&
               value.BuildNumber >= 0 && value.RevisionNumber >= 0)
            {
                model = new Version(
                   value.MajorVersion,
                   value.MinorVersion,
                   value.BuildNumber,
                   value.RevisionNumber);
            }
            else if(value.MajorVersion >= 0 && value.MinorVersion >= 0 &&
                    value.BuildNumber >= 0)
            {
                model = new Version(
                   value.MajorVersion,
                   value.MinorVersion,
                   value.BuildNumber);
            }
            else if(value.MajorVersion >= 0 && value.MinorVersion >= 0)
            {
                model = new Version(
                   value.MajorVersion,
                   value.MinorVersion);
            }
            else
            {
                // A negative major or minor leaves only the parameterless constructor, which gives
                // version 0.0.
                model = new Version();
            }
            return model;
        }
    }
}
