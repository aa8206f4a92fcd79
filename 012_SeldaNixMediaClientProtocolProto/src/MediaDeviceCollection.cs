/*
 * Groups MediaDevice records into three int-keyed maps, AudioIn, AudioOut and VideoIn, as protobuf
 * fields 1 to 3. Each map has its own static codec, and the codec's outer tag tells the maps apart
 * on the wire. MergeFrom(CodedInputStream) routes each entry record to its map by that tag and
 * keeps any other tag as an unknown field. WriteTo writes the three maps in field order and then
 * the unknown fields, and CalculateSize mirrors it.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace SeldaNix.MediaClient.Protocol.Protobuf {
    /// <summary>
    /// A sealed, mutable protobuf message. Callers fill the three maps through their getters.
    /// </summary>
    public sealed class MediaDeviceCollection : Google.Protobuf.IMessage<MediaDeviceCollection> {
        private Google.Protobuf.UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<MediaDeviceCollection> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            get { return MediaClientModelsReflection.Descriptor.MessageTypes[28]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MediaDeviceCollection() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MediaDeviceCollection(MediaDeviceCollection other) : this() {
          // Each map is cloned, so the copy and the original do not share map instances.
          audioIn_ = other.audioIn_.Clone();
          audioOut_ = other.audioOut_.Clone();
          videoIn_ = other.videoIn_.Clone();
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MediaDeviceCollection Clone() {
          return new MediaDeviceCollection(this);
        }

        private readonly static pb::MessageParser<MediaDeviceCollection> _parser = new pb::MessageParser<MediaDeviceCollection>(() => new MediaDeviceCollection());

        public const int AudioInFieldNumber = 1;
        /// <summary>
        /// Inside each entry, 8 and 18 are the key and value tags (fields 1 and 2 of the entry).
        /// The outer tag is 10 = 1 × 8 + 2 here, 18 for AudioOut and 26 for VideoIn. Entry-local
        /// tags can repeat across maps because only the outer tag decides which map an entry
        /// belongs to.
        /// </summary>
        private static readonly pbc::MapField<int, MediaDevice>.Codec _map_audioIn_codec
            = new pbc::MapField<int, MediaDevice>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDevice.Parser), 10);
        /// <summary>
        /// The map is readonly and exposed only through a getter, so its contents can change but
        /// the map itself cannot be replaced.
        /// </summary>
        private readonly pbc::MapField<int, MediaDevice> audioIn_ = new pbc::MapField<int, MediaDevice>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::MapField<int, MediaDevice> AudioIn {
          get { return audioIn_; }
        }

        public const int AudioOutFieldNumber = 2;
        private static readonly pbc::MapField<int, MediaDevice>.Codec _map_audioOut_codec
            = new pbc::MapField<int, MediaDevice>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDevice.Parser), 18);
        private readonly pbc::MapField<int, MediaDevice> audioOut_ = new pbc::MapField<int, MediaDevice>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::MapField<int, MediaDevice> AudioOut {
          get { return audioOut_; }
        }

        public const int VideoInFieldNumber = 3;
        private static readonly pbc::MapField<int, MediaDevice>.Codec _map_videoIn_codec
            = new pbc::MapField<int, MediaDevice>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDevice.Parser), 26);
        private readonly pbc::MapField<int, MediaDevice> videoIn_ = new pbc::MapField<int, MediaDevice>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::MapField<int, MediaDevice> VideoIn {
          get { return videoIn_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as MediaDeviceCollection);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(MediaDeviceCollection other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (!AudioIn.Equals(other.AudioIn)) return false;
          if (!AudioOut.Equals(other.AudioOut)) return false;
          if (!VideoIn.Equals(other.VideoIn)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // XORs the three map hashes into a seed of 1, plus the unknown fields when present.
          int hash = 1;
          hash ^= AudioIn.GetHashCode();
          hash ^= AudioOut.GetHashCode();
          hash ^= VideoIn.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString((pb::IMessage)this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          audioIn_.WriteTo(output, _map_audioIn_codec);
          audioOut_.WriteTo(output, _map_audioOut_codec);
          videoIn_.WriteTo(output, _map_videoIn_codec);
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          size += audioIn_.CalculateSize(_map_audioIn_codec);
          size += audioOut_.CalculateSize(_map_audioOut_codec);
          size += videoIn_.CalculateSize(_map_videoIn_codec);
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(MediaDeviceCollection other) {
          if (other == null) {
            return;
          }
          foreach (var entry in other.audioIn_) audioIn_[entry.Key] = entry.Value;
          foreach (var entry in other.audioOut_) audioOut_[entry.Key] = entry.Value;
          foreach (var entry in other.videoIn_) videoIn_[entry.Key] = entry.Value;
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Any tag other than 10, 18 or 26 is kept in the unknown fields, so it survives a
                // later WriteTo.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 10: {
                audioIn_.AddEntriesFrom(input, _map_audioIn_codec);
                break;
              }
              case 18: {
                audioOut_.AddEntriesFrom(input, _map_audioOut_codec);
                break;
              }
              case 26: {
                videoIn_.AddEntriesFrom(input, _map_videoIn_codec);
                break;
              }
            }
          }
        }
    }
}
