/*
 * Copies video view data between model DTOs and protobuf messages: a view with its stream key, the
 * view's on-screen geometry with clip regions, and the ICA window geometry. Each converter returns
 * null for null input and otherwise copies fields one by one. Nested values such as the stream
 * key, resolution, position and bound go to their own ToProto/ToModel extensions. View strings
 * pass through Safe() in both directions, while ParentId is copied as is.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Extensions;

namespace SeldaNix.MediaClient.Protocol.Adapters
{
    static class VideoViewAdapter
    {
        public static Protobuf.VideoView ToProto(this VideoView value)
        {
            if (value == null)
            {
                return null;
            }

            // StreamKey is converted by its own extension, so its null handling follows that
            // converter.
            var proto = new Protobuf.VideoView()
            {
                ParentId = value.ParentId,
                ViewId = value.ViewId.Safe(),
                ViewName = value.ViewName.Safe(),
                StreamKey = value.StreamKey.ToProto(),
            };

            return proto;
        }

        public static VideoView ToModel(this Protobuf.VideoView value)
        {
            if (value == null)
            {
                return null;
            }

            var model = new VideoView
            {
                ParentId = value.ParentId,
                ViewId = value.ViewId.Safe(),
                ViewName = value.ViewName.Safe(),
                StreamKey = value.StreamKey.ToModel(),
            };

            return model;
        }


        public static Protobuf.VideoViewGeometry ToProto(this VideoViewGeometry value)
        {
            if (value == null)
            {
                return null;
            }
            // Scale and the horizontal and vertical offsets are copied unchanged, with no range
            // check.
            var proto = new Protobuf.VideoViewGeometry()
            {
                IsVisible = value.IsVisible,
                Resolution = value.Resolution.ToProto(),
                Position = value.Position.ToProto(),
                Bound = value.Bound.ToProto(),
                Scale = value.Scale,
                HorizontalOffset = value.HorizontalOffset,
                VerticalOffset = value.VerticalOffset,
            };

            // Clip regions are added after construction because protobuf repeated fields are
            // read-only properties that can only be filled in place; each rectangle is converted
            // by its own ToProto.
            value.ClipRegions.ModelToProto(proto.ClipRegions, rect => rect.ToProto());
            return proto;
        }

        public static VideoViewGeometry ToModel(this Protobuf.VideoViewGeometry value)
        {
            if (value == null)
            {
                return null;
            }
            var model = new VideoViewGeometry
            {
                IsVisible = value.IsVisible,
                Resolution = value.Resolution.ToModel(),
                Position = value.Position.ToModel(),
                Bound = value.Bound.ToModel(),
                Scale = value.Scale,
                HorizontalOffset = value.HorizontalOffset,
                VerticalOffset = value.VerticalOffset,
            };
            // A new list is filled from the repeated field and then assigned, so the model does
            // not hold the protobuf collection itself.
            var clipRegions = new List<GeometryRect>();
            value.ClipRegions.ProtoToModel(clipRegions, r => r.ToModel());
            model.ClipRegions = clipRegions;


            return model;

        }

        /// <summary>
        /// Sizes, offsets and the seamless, panning and scaling flags map one to one with no unit
        /// conversion or clamping; ToModel below copies the same fields back.
        /// </summary>
        public static Protobuf.ICAWindowGeometry ToProto(this ICAWindowGeometry value)
        {
            if (value == null)
            {
                return null;
            }
            var proto = new Protobuf.ICAWindowGeometry()
            {
                WindowWidth = value.WindowWidth,
                WindowHeight = value.WindowHeight,
                ViewWidth = value.ViewWidth,
                ViewHeight = value.ViewHeight,
                ViewOffsetX = value.ViewOffsetX,
                ViewOffsetY = value.ViewOffsetY,
                IsSeamless = value.IsSeamless,
                IsPanning = value.IsPanning,
                IsScaling = value.IsScaling
            };

            return proto;
        }

        public static ICAWindowGeometry ToModel(this Protobuf.ICAWindowGeometry value)
        {
            if (value == null)
            {
                return null;
            }
            var model = new ICAWindowGeometry
            {
                WindowWidth = value.WindowWidth,
                WindowHeight = value.WindowHeight,
                ViewWidth = value.ViewWidth,
                ViewHeight = value.ViewHeight,
                ViewOffsetX = value.ViewOffsetX,
                ViewOffsetY = value.ViewOffsetY,
                IsSeamless = value.IsSeamless,
                IsPanning = value.IsPanning,
                IsScaling = value.IsScaling
            };

            return model;
        }
    }
}
