/*
 * Defines three protocol buffer message classes for content sharing, crash dump and crash handler
 * settings, each keeping its values in private backing fields behind public properties. Bytes
 * become a message through the static Parser, which creates an empty instance and runs
 * MergeFrom(CodedInputStream). A message becomes bytes through CalculateSize and WriteTo, which
 * must agree byte for byte. A field at its default value (zero, false, an empty string or a null
 * sub-message) is left off the wire and out of the hash. Copying, merging, equality and sizing
 * recurse into nested messages, and unrecognised tags are kept in _unknownFields and written back
 * after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SeldaNix.MediaClient.Protocol.Protobuf {
  #region Messages

  /// <summary>
  /// Describes content share settings
  /// </summary>
  public sealed class ContentShareSettings : pb::IMessage<ContentShareSettings> {
    /// <summary>
    /// Stays null until MergeFrom reads a tag that no case handles. Every copy, equality, hash,
    /// size, write and merge method includes it, so unrecognised data survives a parse followed by
    /// a write.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// The parser's parse methods start from a fresh empty instance and feed the input to
    /// MergeFrom(CodedInputStream).
    /// </summary>
    public static pb::MessageParser<ContentShareSettings> Parser { get { return _parser; } }

    /// <summary>Field number for the "ShareType" field.</summary>
    public const int ShareTypeFieldNumber = 1;
    /// <summary>
    /// Zero is the enum default, so a ShareType of zero is never written and never hashed. After a
    /// round trip it cannot be told apart from a field that was never set.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareType shareType_ = 0;
	/// <summary>
	/// The setter does no range check, so any value cast to ContentShareType is stored and later
	/// written as its int.
	/// </summary>
	public ContentShareType ShareType {
			get { return shareType_; }
			set {
				shareType_ = value;
			}
		}

    /// <summary>Field number for the "AppSharing" field.</summary>
    public const int AppSharingFieldNumber = 2;
    /// <summary>
    /// Sub-message fields start as null, meaning absent. Each setter accepts null, which clears the
    /// field and drops it from the output, the hash and the size.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.ApplicationSharingSettings appSharing_;
	public ApplicationSharingSettings AppSharing {
			get { return appSharing_; }
			set {
				appSharing_ = value;
			}
		}

    /// <summary>Field number for the "WinSharing" field.</summary>
    public const int WinSharingFieldNumber = 3;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.WindowSharingSettings winSharing_;
	public WindowSharingSettings WinSharing {
			get { return winSharing_; }
			set {
				winSharing_ = value;
			}
		}

    /// <summary>Field number for the "DeviceSharing" field.</summary>
    public const int DeviceSharingFieldNumber = 4;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.DeviceSharingSettings deviceSharing_;
	public DeviceSharingSettings DeviceSharing {
			get { return deviceSharing_; }
			set {
				deviceSharing_ = value;
			}
		}

    /// <summary>Field number for the "SharingBorderSettings" field.</summary>
    public const int SharingBorderSettingsFieldNumber = 5;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.SharingBorderSettings sharingBorderSettings_;
	public SharingBorderSettings SharingBorderSettings {
			get { return sharingBorderSettings_; }
			set {
				sharingBorderSettings_ = value;
			}
		}

    /// <summary>Field number for the "EnableAudioSharing" field.</summary>
    public const int EnableAudioSharingFieldNumber = 6;
    /// <summary>
    /// Only true is written, as tag 48 followed by one byte, because false is the default.
    /// </summary>
    private bool enableAudioSharing_;
	public bool EnableAudioSharing {
			get { return enableAudioSharing_; }
			set {
				enableAudioSharing_ = value;
			}
		}

    /// <summary>Field number for the "AudioShareSettings" field.</summary>
    public const int AudioShareSettingsFieldNumber = 7;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareSettings audioShareSettings_;
	public AudioContentShareSettings AudioShareSettings {
			get { return audioShareSettings_; }
			set {
				audioShareSettings_ = value;
			}
		}

    /// <summary>Field number for the "MonitorDeviceName" field.</summary>
    public const int MonitorDeviceNameFieldNumber = 8;
    /// <summary>
    /// Starts as an empty string rather than null, so the Length checks in GetHashCode, WriteTo,
    /// CalculateSize and MergeFrom never see a null.
    /// </summary>
    private string monitorDeviceName_ = "";
	public string MonitorDeviceName {
			get { return monitorDeviceName_; }
			set {
				// CheckNotNull throws ArgumentNullException on null, which keeps the non-null rule
				// those Length checks rely on.
				monitorDeviceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

    /// <summary>Field number for the "SharingGeometry" field.</summary>
    public const int SharingGeometryFieldNumber = 9;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareGeometry sharingGeometry_;
	public ContentShareGeometry SharingGeometry {
			get { return sharingGeometry_; }
			set {
				sharingGeometry_ = value;
			}
		}

	/// <summary>Descriptor for this message. Not available on the Compact Framework.</summary>
	public static pbr::MessageDescriptor Descriptor {
		// Index 9 must match this message's position among the top-level message types of the
		// reflection descriptor; if it does not, this returns another message's descriptor.
		get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[9]; }
	}

	/// <summary>
	/// Explicit interface member, so code that holds only an IMessage reaches the same static
	/// descriptor.
	/// </summary>
	pbr::MessageDescriptor pb::IMessage.Descriptor {
		[global::System.Diagnostics.DebuggerNonUserCode]
		get { return Descriptor; }
	}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ContentShareSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ContentShareSettings(ContentShareSettings other) : this() {
      // The enum, bool and immutable string are assigned directly. Each non-null sub-message is
      // replaced by its own Clone() result, so the copy does not share those instances with the
      // source.
      shareType_ = other.shareType_;
      appSharing_ = other.appSharing_ != null ? other.appSharing_.Clone() : null;
      winSharing_ = other.winSharing_ != null ? other.winSharing_.Clone() : null;
      deviceSharing_ = other.deviceSharing_ != null ? other.deviceSharing_.Clone() : null;
      sharingBorderSettings_ = other.sharingBorderSettings_ != null ? other.sharingBorderSettings_.Clone() : null;
      enableAudioSharing_ = other.enableAudioSharing_;
      audioShareSettings_ = other.audioShareSettings_ != null ? other.audioShareSettings_.Clone() : null;
      monitorDeviceName_ = other.monitorDeviceName_;
      sharingGeometry_ = other.sharingGeometry_ != null ? other.sharingGeometry_.Clone() : null;
      // A source with no unknown fields gives a copy with none, because UnknownFieldSet.Clone
      // returns null for null.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ContentShareSettings Clone() {
      return new ContentShareSettings(this);
    }
	
    /// <summary>
    /// The as cast yields null for null or for another type, and the typed Equals then returns
    /// false.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as ContentShareSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ContentShareSettings other) {
      // Null is never equal, and the same reference is equal without comparing any fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
		  if (ShareType != other.ShareType) return false;
		  // object.Equals counts two null sub-messages as equal and one null as unequal; otherwise
		  // it calls the sub-message's own Equals. A present but empty sub-message therefore
		  // differs from an absent one.
		  if (!object.Equals(AppSharing, other.AppSharing)) return false;
		  if (!object.Equals(WinSharing, other.WinSharing)) return false;
		  if (!object.Equals(DeviceSharing, other.DeviceSharing)) return false;
		  if (!object.Equals(SharingBorderSettings, other.SharingBorderSettings)) return false;
		  if (EnableAudioSharing != other.EnableAudioSharing) return false;
		  if (!object.Equals(AudioShareSettings, other.AudioShareSettings)) return false;
		  if (MonitorDeviceName != other.MonitorDeviceName) return false;
		  if (!object.Equals(SharingGeometry, other.SharingGeometry)) return false;
		  // The two-argument call is the static object.Equals, so two null unknown-field sets
		  // compare equal.
		  return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. For example, with only
      // EnableAudioSharing true, the result is 1 ^ true.GetHashCode(), which is 1 ^ 1 = 0.
      int hash = 1;
      if (ShareType != 0) hash ^= ShareType.GetHashCode();
      if (appSharing_ != null) hash ^= AppSharing.GetHashCode();
      if (winSharing_ != null) hash ^= WinSharing.GetHashCode();
      if (deviceSharing_ != null) hash ^= DeviceSharing.GetHashCode();
      if (sharingBorderSettings_ != null) hash ^= SharingBorderSettings.GetHashCode();
      if (EnableAudioSharing != false) hash ^= EnableAudioSharing.GetHashCode();
      if (audioShareSettings_ != null) hash ^= AudioShareSettings.GetHashCode();
      if (MonitorDeviceName.Length != 0) hash ^= MonitorDeviceName.GetHashCode();
      if (sharingGeometry_ != null) hash ^= SharingGeometry.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text through the library's diagnostic formatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each raw tag is (field number << 3) | wire type. Field 1 as a varint gives 8, field 2 as
      // length-delimited gives (2 << 3) | 2 = 18, and field 9 gives 74. For example, a ShareType
      // of 2 is written as bytes 8 and 2.
      if (ShareType != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) ShareType);
      }
      if (appSharing_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the nested message's size as a varint, then its fields, so an empty
        // but present sub-message still costs a tag and a zero length.
        output.WriteMessage(AppSharing);
      }
      if (winSharing_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(WinSharing);
      }
      if (deviceSharing_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(DeviceSharing);
      }
      if (sharingBorderSettings_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(SharingBorderSettings);
      }
      if (EnableAudioSharing != false) {
        output.WriteRawTag(48);
        output.WriteBool(EnableAudioSharing);
      }
      if (audioShareSettings_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(AudioShareSettings);
      }
      if (MonitorDeviceName.Length != 0) {
        output.WriteRawTag(66);
        // WriteString writes the UTF-8 byte count as a varint, followed by the bytes.
        output.WriteString(MonitorDeviceName);
      }
      if (sharingGeometry_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(SharingGeometry);
      }
      // Unknown fields are appended after all known fields, in the form in which they were read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must total exactly the bytes WriteTo emits, because a parent message writes this value as
      // the length prefix before this message's bytes. Every tag here costs one byte, since field
      // numbers up to 15 fit a single-byte tag.
      int size = 0;
      if (ShareType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ShareType);
      }
      if (appSharing_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AppSharing);
      }
      if (winSharing_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WinSharing);
      }
      if (deviceSharing_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceSharing);
      }
      if (sharingBorderSettings_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SharingBorderSettings);
      }
      if (EnableAudioSharing != false) {
        // A bool varint is always one byte, so true costs one byte of tag plus one byte of value.
        size += 1 + 1;
      }
      if (audioShareSettings_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AudioShareSettings);
      }
      if (MonitorDeviceName.Length != 0) {
        // ComputeStringSize counts the length prefix and the UTF-8 bytes. For "abc", this adds 1
        // for tag 66, 1 for the length and 3 for the bytes, giving 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MonitorDeviceName);
      }
      if (sharingGeometry_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SharingGeometry);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ContentShareSettings other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Scalars are copied only when the value in other is not the default. A merge can set
      // ShareType, EnableAudioSharing or MonitorDeviceName, but it can never reset them to zero,
      // false or empty.
      if (other.ShareType != 0) {
        ShareType = other.ShareType;
      }
      // If this message lacks the sub-message, an empty one is created first and other's is merged
      // into it. The instance from other is never stored here, and local values stay unless other
      // overrides them.
      if (other.appSharing_ != null) {
        if (appSharing_ == null) {
          appSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.ApplicationSharingSettings();
        }
        AppSharing.MergeFrom(other.AppSharing);
      }
      if (other.winSharing_ != null) {
        if (winSharing_ == null) {
          winSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.WindowSharingSettings();
        }
        WinSharing.MergeFrom(other.WinSharing);
      }
      if (other.deviceSharing_ != null) {
        if (deviceSharing_ == null) {
          deviceSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.DeviceSharingSettings();
        }
        DeviceSharing.MergeFrom(other.DeviceSharing);
      }
      if (other.sharingBorderSettings_ != null) {
        if (sharingBorderSettings_ == null) {
          sharingBorderSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.SharingBorderSettings();
        }
        SharingBorderSettings.MergeFrom(other.SharingBorderSettings);
      }
      if (other.EnableAudioSharing != false) {
        EnableAudioSharing = other.EnableAudioSharing;
      }
      if (other.audioShareSettings_ != null) {
        if (audioShareSettings_ == null) {
          audioShareSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareSettings();
        }
        AudioShareSettings.MergeFrom(other.AudioShareSettings);
      }
      if (other.MonitorDeviceName.Length != 0) {
        MonitorDeviceName = other.MonitorDeviceName;
      }
      if (other.sharingGeometry_ != null) {
        if (sharingGeometry_ == null) {
          sharingGeometry_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareGeometry();
        }
        SharingGeometry.MergeFrom(other.SharingGeometry);
      }
      // Unknown fields from both messages are combined, and null is kept when neither side has
      // any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of a length-limited nested message, which
      // ends the loop. A scalar that appears twice keeps its last value, while a repeated
      // sub-message tag merges into the same instance.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any unlisted tag is stored here rather than dropped, including a known field number
            // with an unexpected wire type (field 1 length-delimited is tag 10).
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The raw int is cast without validation, so values outside the named ContentShareType
            // members are kept as read.
            shareType_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareType) input.ReadEnum();
            break;
          }
          case 18: {
            if (appSharing_ == null) {
              appSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.ApplicationSharingSettings();
            }
            // ReadMessage reads the length prefix and merges that many bytes into the existing
            // instance, creating nothing further itself.
            input.ReadMessage(appSharing_);
            break;
          }
          case 26: {
            if (winSharing_ == null) {
              winSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.WindowSharingSettings();
            }
            input.ReadMessage(winSharing_);
            break;
          }
          case 34: {
            if (deviceSharing_ == null) {
              deviceSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.DeviceSharingSettings();
            }
            input.ReadMessage(deviceSharing_);
            break;
          }
          case 42: {
            if (sharingBorderSettings_ == null) {
              sharingBorderSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.SharingBorderSettings();
            }
            input.ReadMessage(sharingBorderSettings_);
            break;
          }
          case 48: {
            EnableAudioSharing = input.ReadBool();
            break;
          }
          case 58: {
            if (audioShareSettings_ == null) {
              audioShareSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareSettings();
            }
            input.ReadMessage(audioShareSettings_);
            break;
          }
          case 66: {
            // Going through the property runs the null check on the decoded UTF-8 string.
            MonitorDeviceName = input.ReadString();
            break;
          }
          case 74: {
            if (sharingGeometry_ == null) {
              sharingGeometry_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareGeometry();
            }
            input.ReadMessage(sharingGeometry_);
            break;
          }
        }
      }
    }

		/// <summary>
		/// A static field initialised once; its factory hands the parser a fresh empty message for
		/// every parse.
		/// </summary>
		private static readonly pb::MessageParser<ContentShareSettings> _parser = new pb::MessageParser<ContentShareSettings>(() => new ContentShareSettings());
	}

  /// <summary>
  /// Describes client crash dump settings
  /// </summary>
  public sealed class CrashDumpSettings : pb::IMessage<CrashDumpSettings> {
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<CrashDumpSettings> Parser { get { return _parser; } }

    /// <summary>Field number for the "EnableCrashDumpGeneration" field.</summary>
    public const int EnableCrashDumpGenerationFieldNumber = 1;
    private bool enableCrashDumpGeneration_;
	public bool EnableCrashDumpGeneration {
			get { return enableCrashDumpGeneration_; }
			set {
				enableCrashDumpGeneration_ = value;
			}
		}

    /// <summary>Field number for the "CrashDumpType" field.</summary>
    public const int CrashDumpTypeFieldNumber = 2;
    /// <summary>
    /// Zero is the default, so this field is written only when it holds a non-zero value.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.CrashDumpType crashDumpType_ = 0;
	public CrashDumpType CrashDumpType {
			get { return crashDumpType_; }
			set {
				crashDumpType_ = value;
			}
		}

    /// <summary>Field number for the "CrashDumpOutputPath" field.</summary>
    public const int CrashDumpOutputPathFieldNumber = 3;
    /// <summary>
    /// Empty by default and guarded by CheckNotNull in the setter, so the Length checks below are
    /// safe from null.
    /// </summary>
    private string crashDumpOutputPath_ = "";
	public string CrashDumpOutputPath {
			get { return crashDumpOutputPath_; }
			set {
				crashDumpOutputPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

	/// <summary>Descriptor for this message. Not available on the Compact Framework.</summary>
	public static pbr::MessageDescriptor Descriptor {
		// Index 10 must match this message's position in the reflection descriptor's list of
		// message types.
		get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[10]; }
	}

	pbr::MessageDescriptor pb::IMessage.Descriptor {
		[global::System.Diagnostics.DebuggerNonUserCode]
		get { return Descriptor; }
	}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CrashDumpSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CrashDumpSettings(CrashDumpSettings other) : this() {
      // Every field is a value type or an immutable string, so plain assignment gives an
      // independent copy; only the unknown fields need cloning.
      enableCrashDumpGeneration_ = other.enableCrashDumpGeneration_;
      crashDumpType_ = other.crashDumpType_;
      crashDumpOutputPath_ = other.crashDumpOutputPath_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CrashDumpSettings Clone() {
      return new CrashDumpSettings(this);
    }
	
    public override bool Equals(object other) {
      return Equals(other as CrashDumpSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CrashDumpSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
		  // Fields are compared in declaration order, and the first difference returns false.
		  if (EnableCrashDumpGeneration != other.EnableCrashDumpGeneration) return false;
		  if (CrashDumpType != other.CrashDumpType) return false;
		  if (CrashDumpOutputPath != other.CrashDumpOutputPath) return false;
		  return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // With EnableCrashDumpGeneration true, CrashDumpType zero and an empty path, the hash is 1 ^
      // 1 = 0.
      int hash = 1;
      if (EnableCrashDumpGeneration != false) hash ^= EnableCrashDumpGeneration.GetHashCode();
      if (CrashDumpType != 0) hash ^= CrashDumpType.GetHashCode();
      if (CrashDumpOutputPath.Length != 0) hash ^= CrashDumpOutputPath.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags are 8 for field 1 as a varint, 16 for field 2 as a varint and 26 for field 3 as
      // length-delimited.
      if (EnableCrashDumpGeneration != false) {
        output.WriteRawTag(8);
        output.WriteBool(EnableCrashDumpGeneration);
      }
      if (CrashDumpType != 0) {
        output.WriteRawTag(16);
        output.WriteEnum((int) CrashDumpType);
      }
      if (CrashDumpOutputPath.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(CrashDumpOutputPath);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // For example, with generation true, CrashDumpType holding 1 and the path "ab", the size is
      // 2 + (1 + 1) + (1 + 1 + 2) = 8.
      int size = 0;
      if (EnableCrashDumpGeneration != false) {
        size += 1 + 1;
      }
      if (CrashDumpType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) CrashDumpType);
      }
      if (CrashDumpOutputPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CrashDumpOutputPath);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CrashDumpSettings other) {
      if (other == null) {
        return;
      }
      // The same rule as the other merges applies: false, zero and an empty path in other never
      // overwrite values already set here.
      if (other.EnableCrashDumpGeneration != false) {
        EnableCrashDumpGeneration = other.EnableCrashDumpGeneration;
      }
      if (other.CrashDumpType != 0) {
        CrashDumpType = other.CrashDumpType;
      }
      if (other.CrashDumpOutputPath.Length != 0) {
        CrashDumpOutputPath = other.CrashDumpOutputPath;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            EnableCrashDumpGeneration = input.ReadBool();
            break;
          }
          case 16: {
            // The int is stored as read without checking it against the named CrashDumpType
            // members.
            crashDumpType_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.CrashDumpType) input.ReadEnum();
            break;
          }
          case 26: {
            // The setter rejects null, and ReadString returns a decoded string.
            CrashDumpOutputPath = input.ReadString();
            break;
          }
        }
      }
    }

		private static readonly pb::MessageParser<CrashDumpSettings> _parser = new pb::MessageParser<CrashDumpSettings>(() => new CrashDumpSettings());
	}

  /// <summary>
  /// Describes client crash handler settings
  /// </summary>
  public sealed class CrashHandlerSettings : pb::IMessage<CrashHandlerSettings> {
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<CrashHandlerSettings> Parser { get { return _parser; } }

    /// <summary>Field number for the "EnableExceptionHandling" field.</summary>
    public const int EnableExceptionHandlingFieldNumber = 1;
    private bool enableExceptionHandling_;
	public bool EnableExceptionHandling {
			get { return enableExceptionHandling_; }
			set {
				enableExceptionHandling_ = value;
			}
		}

    /// <summary>Field number for the "CrashDumpSettings" field.</summary>
    public const int CrashDumpSettingsFieldNumber = 2;
    /// <summary>
    /// Null means absent. The nested CrashDumpSettings follows the default-omission and merge rules
    /// defined above.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.CrashDumpSettings crashDumpSettings_;
	public CrashDumpSettings CrashDumpSettings {
			get { return crashDumpSettings_; }
			set {
				crashDumpSettings_ = value;
			}
		}

    /// <summary>Field number for the "CrashReporterSettings" field.</summary>
    public const int CrashReporterSettingsFieldNumber = 3;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.CrashReporterSettings crashReporterSettings_;
	public CrashReporterSettings CrashReporterSettings {
			get { return crashReporterSettings_; }
			set {
				crashReporterSettings_ = value;
			}
		}

	/// <summary>Descriptor for this message. Not available on the Compact Framework.</summary>
	public static pbr::MessageDescriptor Descriptor {
		// Index 11 must match this message's position in the reflection descriptor's list of
		// message types.
		get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[11]; }
	}

	pbr::MessageDescriptor pb::IMessage.Descriptor {
		[global::System.Diagnostics.DebuggerNonUserCode]
		get { return Descriptor; }
	}

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CrashHandlerSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CrashHandlerSettings(CrashHandlerSettings other) : this() {
      enableExceptionHandling_ = other.enableExceptionHandling_;
      // Each nested message is cloned when present, so later edits to the source's nested settings
      // do not reach the copy.
      crashDumpSettings_ = other.crashDumpSettings_ != null ? other.crashDumpSettings_.Clone() : null;
      crashReporterSettings_ = other.crashReporterSettings_ != null ? other.crashReporterSettings_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CrashHandlerSettings Clone() {
      return new CrashHandlerSettings(this);
    }
	
    public override bool Equals(object other) {
      return Equals(other as CrashHandlerSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CrashHandlerSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
		  if (EnableExceptionHandling != other.EnableExceptionHandling) return false;
		  // Nested messages are compared through their own Equals, so equality recurses into
		  // CrashDumpSettings field by field.
		  if (!object.Equals(CrashDumpSettings, other.CrashDumpSettings)) return false;
		  if (!object.Equals(CrashReporterSettings, other.CrashReporterSettings)) return false;
		  return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // A present nested message contributes its own hash, even when all of its fields are at
      // their defaults.
      int hash = 1;
      if (EnableExceptionHandling != false) hash ^= EnableExceptionHandling.GetHashCode();
      if (crashDumpSettings_ != null) hash ^= CrashDumpSettings.GetHashCode();
      if (crashReporterSettings_ != null) hash ^= CrashReporterSettings.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 as a varint, and tags 18 and 26 are fields 2 and 3 as length-delimited
      // nested messages.
      if (EnableExceptionHandling != false) {
        output.WriteRawTag(8);
        output.WriteBool(EnableExceptionHandling);
      }
      if (crashDumpSettings_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(CrashDumpSettings);
      }
      if (crashReporterSettings_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(CrashReporterSettings);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Nested sizes include their length prefix. For example, a CrashDumpSettings holding only
      // generation true has size 2, so field 2 costs 1 + 1 + 2 = 4, and with
      // EnableExceptionHandling true the total is 6.
      int size = 0;
      if (EnableExceptionHandling != false) {
        size += 1 + 1;
      }
      if (crashDumpSettings_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CrashDumpSettings);
      }
      if (crashReporterSettings_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CrashReporterSettings);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CrashHandlerSettings other) {
      if (other == null) {
        return;
      }
      if (other.EnableExceptionHandling != false) {
        EnableExceptionHandling = other.EnableExceptionHandling;
      }
      // Merging recurses into CrashDumpSettings.MergeFrom, which applies its own non-default rule
      // to each nested field.
      if (other.crashDumpSettings_ != null) {
        if (crashDumpSettings_ == null) {
          crashDumpSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.CrashDumpSettings();
        }
        CrashDumpSettings.MergeFrom(other.CrashDumpSettings);
      }
      if (other.crashReporterSettings_ != null) {
        if (crashReporterSettings_ == null) {
          crashReporterSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.CrashReporterSettings();
        }
        CrashReporterSettings.MergeFrom(other.CrashReporterSettings);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop stops when ReadTag returns 0; unrecognised tags are kept in _unknownFields.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            EnableExceptionHandling = input.ReadBool();
            break;
          }
          case 18: {
            if (crashDumpSettings_ == null) {
              crashDumpSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.CrashDumpSettings();
            }
            // ReadMessage limits the input to the nested length and runs
            // CrashDumpSettings.MergeFrom(CodedInputStream) over those bytes, merging into any
            // instance already present.
            input.ReadMessage(crashDumpSettings_);
            break;
          }
          case 26: {
            if (crashReporterSettings_ == null) {
              crashReporterSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.CrashReporterSettings();
            }
            input.ReadMessage(crashReporterSettings_);
            break;
          }
        }
      }
    }

		/// <summary>
		/// The factory returns a new empty CrashHandlerSettings, whose nested fields start null
		/// until their tags are read.
		/// </summary>
		private static readonly pb::MessageParser<CrashHandlerSettings> _parser = new pb::MessageParser<CrashHandlerSettings>(() => new CrashHandlerSettings());
	}

  #endregion

}

#endregion Designer generated code
