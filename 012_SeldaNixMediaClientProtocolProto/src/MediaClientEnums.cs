/*
 * Defines the fixed value sets that the media client protocol's protobuf messages carry as enum
 * fields. Each member is paired through OriginalName with the name Google.Protobuf writes and
 * reads for it in JSON. The types hold no state and need no call order. On the binary wire only
 * the numbers travel, so peers must agree on the numeric values, not on the C# member names. A
 * zero member is the value a field holds when it is not set.
 */
using System;
using Google.Protobuf.Reflection;

namespace SeldaNix.MediaClient.Protocol.Protobuf
{
    /// <summary>
    /// Granted is zero, so an unset grant-status field reads as Granted and cannot be told apart
    /// from one that was sent explicitly.
    /// </summary>
    public enum ControlGrantStatusType
    {
        
        /// <summary>
        /// OriginalName sets the string that the Google.Protobuf JSON formatter writes and its
        /// parser accepts for this member. Renaming the C# member leaves that string unchanged,
        /// while editing the attribute changes the JSON form.
        /// </summary>
        [OriginalName("GRANTED")]
        Granted = 0,
        
        [OriginalName("DENIED")]
        Denied = 1,
    }
    
    public enum MediaSessionAttributeValueType
    {
        
        [OriginalName("ATTRIBUTEVALUETYPE_NONE")]
        AttributevaluetypeNone = 0,
        
        [OriginalName("ATTRIBUTEVALUETYPE_ATTRIBUTE")]
        AttributevaluetypeAttribute = 1,
        
        [OriginalName("ATTRIBUTEVALUETYPE_JSON_ATTR")]
        AttributevaluetypeJsonAttr = 2,
    }
    
    /// <summary>
    /// When a number arrives that no member here names, it still casts into this enum without
    /// error, so any switch over the named states needs a default branch to catch it.
    /// </summary>
    public enum MediaStreamState
    {
        
        [OriginalName("MEDIASTREAMSTATE_NONE")]
        None = 0,
        
        /// <summary>
        /// Stopped is 1 and Started is 2 here, the reverse of VideoCaptureState, so converting
        /// between the two enums by integer cast turns a started stream into a stopped capture.
        /// </summary>
        [OriginalName("MEDIASTREAMSTATE_STOPPED")]
        Stopped = 1,
        
        [OriginalName("MEDIASTREAMSTATE_STARTED")]
        Started = 2,
        
        [OriginalName("MEDIASTREAMSTATE_CLOSING")]
        Closing = 3,
        
        [OriginalName("MEDIASTREAMSTATE_CLOSED")]
        Closed = 4,
        
        [OriginalName("MEDIASTREAMSTATE_FAILED")]
        Failed = 5,
    }
    
    public enum MediaStreamType
    {
        
        [OriginalName("MEDIASTREAMTYPE_NONE")]
        None = 0,
        
        [OriginalName("MEDIASTREAMTYPE_LOCAL")]
        Local = 1,
        
        [OriginalName("MEDIASTREAMTYPE_REMOTE")]
        Remote = 2,
        
        [OriginalName("MEDIASTREAMTYPE_CONTENT")]
        Content = 3,
        
        [OriginalName("MEDIASTREAMTYPE_CONTENT_REFLECTION")]
        ContentReflection = 4,
        
        [OriginalName("MEDIASTREAMTYPE_DEVICE")]
        Device = 5,
        
        /// <summary>
        /// Test stands apart at 99, which leaves 6 through 98 open for new stream types; a new
        /// member must not reuse 99.
        /// </summary>
        [OriginalName("MEDIASTREAMTYPE_TEST")]
        Test = 99,
    }
    
    public enum MirrorViewMode
    {
        
        [OriginalName("MIRRORVIEWMODE_DEFAULT")]
        Default = 0,
        
        [OriginalName("MIRRORVIEWMODE_NOT_MIRRORED")]
        NotMirrored = 1,
        
        [OriginalName("MIRRORVIEWMODE_MIRRORED")]
        Mirrored = 2,
    }
    
    /// <summary>
    /// No member uses 1 or 6. A peer that sends either still decodes, but as an unnamed PropertyKey
    /// value rather than a listed one.
    /// </summary>
    public enum PropertyKey
    {
        
        [OriginalName("PROPERTYKEY_NONE")]
        None = 0,
        
        [OriginalName("PROPERTYKEY_VIDEO_CAPTURE_SET_RESOLUTION")]
        VideoCaptureSetResolution = 2,
        
        [OriginalName("PROPERTYKEY_ENABLE_VIDEO_DEBUGGING")]
        EnableVideoDebugging = 3,
        
        [OriginalName("PROPERTYKEY_ENABLE_VIDEO_RENDERING")]
        EnableVideoRendering = 4,
        
        [OriginalName("PROPERTYKEY_ENABLE_VIDEO_PRESENTING")]
        EnableVideoPresenting = 5,
        
        /// <summary>
        /// Reserved is an ordinary member with the number 7. Its name does not stop code from
        /// sending or receiving it.
        /// </summary>
        [OriginalName("PROPERTYKEY_RESERVED")]
        Reserved = 7,
    }
    
    public enum RenderCreateMode
    {
        
        [OriginalName("RENDERCREATEMODE_DEFAULT")]
        Default = 0,
        
        [OriginalName("RENDERCREATEMODE_LEGACY")]
        Legacy = 1,
        
        [OriginalName("RENDERCREATEMODE_EXTENDED")]
        Extended = 2,
    }
    
    public enum RenderDeviceMode
    {
        
        [OriginalName("RENDERDEVICEMODE_DEFAULT")]
        Default = 0,
        
        [OriginalName("RENDERDEVICEMODE_HARDWARE")]
        Hardware = 1,
        
        [OriginalName("RENDERDEVICEMODE_SOFTWARE")]
        Software = 2,
        
        [OriginalName("RENDERDEVICEMODE_REFERENCE")]
        Reference = 3,
    }
    
    public enum StreamPropertyKey
    {
        
        [OriginalName("STREAMPROPERTYKEY_NONE")]
        None = 0,
        
        [OriginalName("STREAMPROPERTYKEY_FRAME_RATE")]
        FrameRate = 1,
        
        [OriginalName("STREAMPROPERTYKEY_MIRROR_VIEW")]
        MirrorView = 2,
    }
    
    /// <summary>
    /// This enum tags which kind of value a variant carries. Null is zero, so a variant whose type
    /// field is unset reads as Null.
    /// </summary>
    public enum VariantObjectType
    {
        
        [OriginalName("VARIANTOBJECTTYPE_NULL")]
        Null = 0,
        
        [OriginalName("VARIANTOBJECTTYPE_BOOLEAN")]
        Boolean = 1,
        
        [OriginalName("VARIANTOBJECTTYPE_INTEGER")]
        Integer = 2,
        
        [OriginalName("VARIANTOBJECTTYPE_STRING")]
        String = 3,
        
        [OriginalName("VARIANTOBJECTTYPE_JSON")]
        Json = 4,
    }
    
    /// <summary>
    /// None is zero and separate from Accept, Decline and Defer, so an unset result never reads as
    /// a decision.
    /// </summary>
    public enum VersionResult
    {
        
        [OriginalName("VERSIONRESULT_NONE")]
        None = 0,
        
        [OriginalName("VERSIONRESULT_ACCEPT")]
        Accept = 1,
        
        [OriginalName("VERSIONRESULT_DECLINE")]
        Decline = 2,
        
        [OriginalName("VERSIONRESULT_DEFER")]
        Defer = 3,
    }
    
    public enum VideoCaptureError
    {
        
        [OriginalName("VIDEOCAPTUREERROR_NONE")]
        None = 0,
        
        [OriginalName("VIDEOCAPTUREERROR_UNKNOWN")]
        Unknown = 1,
        
        [OriginalName("VIDEOCAPTUREERROR_NOT_AVAILABLE")]
        NotAvailable = 2,
        
        [OriginalName("VIDEOCAPTUREERROR_START_ERROR")]
        StartError = 3,
        
        [OriginalName("VIDEOCAPTUREERROR_INTERNAL_ERROR")]
        InternalError = 4,
    }
    
    public enum VideoCaptureFrameworkType
    {
        
        [OriginalName("VIDEOCAPTUREFRAMEWORKTYPE_DEFAULT")]
        Default = 0,
        
        [OriginalName("VIDEOCAPTUREFRAMEWORKTYPE_DIRECT_SHOW")]
        DirectShow = 1,
        
        [OriginalName("VIDEOCAPTUREFRAMEWORKTYPE_MEDIA_FOUNDATION")]
        MediaFoundation = 2,
    }
    
    /// <summary>
    /// Unknown is zero, so a capture state that was never set reads as Unknown and not as Stopped.
    /// </summary>
    public enum VideoCaptureState
    {
        
        [OriginalName("VIDEOCAPTURESTATE_UNKNOWN")]
        Unknown = 0,
        
        [OriginalName("VIDEOCAPTURESTATE_STARTED")]
        Started = 1,
        
        [OriginalName("VIDEOCAPTURESTATE_STOPPED")]
        Stopped = 2,
        
        [OriginalName("VIDEOCAPTURESTATE_FAILED")]
        Failed = 3,
    }
    
    /// <summary>
    /// Each rate member's number equals the rate in its name, so casting to int yields the rate
    /// directly; for example, FrameRate15 gives 15. Default is 0 and is not a rate.
    /// </summary>
    public enum VideoFrameRateConstraint
    {
        
        [OriginalName("VIDEOFRAMERATECONSTRAINT_DEFAULT")]
        Default = 0,
        
        [OriginalName("VIDEOFRAMERATECONSTRAINT_FRAME_RATE_3")]
        FrameRate3 = 3,
        
        [OriginalName("VIDEOFRAMERATECONSTRAINT_FRAME_RATE_7")]
        FrameRate7 = 7,
        
        [OriginalName("VIDEOFRAMERATECONSTRAINT_FRAME_RATE_15")]
        FrameRate15 = 15,
        
        [OriginalName("VIDEOFRAMERATECONSTRAINT_FRAME_RATE_30")]
        FrameRate30 = 30,
    }
    
    /// <summary>
    /// As with the frame-rate constraint, each resolution member's number matches its name; for
    /// example, (int)Resolution360P is 360, and Default is 0.
    /// </summary>
    public enum VideoQuality
    {
        
        [OriginalName("VIDEOQUALITY_DEFAULT")]
        Default = 0,
        
        [OriginalName("VIDEOQUALITY_RESOLUTION_45_P")]
        Resolution45P = 45,
        
        [OriginalName("VIDEOQUALITY_RESOLUTION_90_P")]
        Resolution90P = 90,
        
        [OriginalName("VIDEOQUALITY_RESOLUTION_180_P")]
        Resolution180P = 180,
        
        [OriginalName("VIDEOQUALITY_RESOLUTION_360_P")]
        Resolution360P = 360,
        
        [OriginalName("VIDEOQUALITY_RESOLUTION_720_P")]
        Resolution720P = 720,
    }
    
    /// <summary>
    /// The numbers match VideoQuality member for member. An integer cast between the two enums
    /// keeps the resolution, so (VideoQuality)VideoQualityConstraint.Resolution90P is
    /// VideoQuality.Resolution90P.
    /// </summary>
    public enum VideoQualityConstraint
    {
        
        [OriginalName("VIDEOQUALITYCONSTRAINT_DEFAULT")]
        Default = 0,
        
        [OriginalName("VIDEOQUALITYCONSTRAINT_RESOLUTION_45_P")]
        Resolution45P = 45,
        
        [OriginalName("VIDEOQUALITYCONSTRAINT_RESOLUTION_90_P")]
        Resolution90P = 90,
        
        [OriginalName("VIDEOQUALITYCONSTRAINT_RESOLUTION_180_P")]
        Resolution180P = 180,
        
        [OriginalName("VIDEOQUALITYCONSTRAINT_RESOLUTION_360_P")]
        Resolution360P = 360,
        
        [OriginalName("VIDEOQUALITYCONSTRAINT_RESOLUTION_720_P")]
        Resolution720P = 720,
    }
    
    /// <summary>
    /// The named indexes run from 1 to 4 with None at zero. Any other number decodes as an unnamed
    /// value.
    /// </summary>
    public enum VideoQualityIndex
    {
        
        [OriginalName("VIDEOQUALITYINDEX_NONE")]
        None = 0,
        
        [OriginalName("VIDEOQUALITYINDEX_QUALITY_INDEX_1")]
        QualityIndex1 = 1,
        
        [OriginalName("VIDEOQUALITYINDEX_QUALITY_INDEX_2")]
        QualityIndex2 = 2,
        
        [OriginalName("VIDEOQUALITYINDEX_QUALITY_INDEX_3")]
        QualityIndex3 = 3,
        
        [OriginalName("VIDEOQUALITYINDEX_QUALITY_INDEX_4")]
        QualityIndex4 = 4,
    }
    
    /// <summary>
    /// CpuUsage is the only named reason besides the zero default None.
    /// </summary>
    public enum VideoQualityIndexUpdateReason
    {
        
        [OriginalName("VIDEOQUALITYINDEXUPDATEREASON_NONE")]
        None = 0,
        
        [OriginalName("VIDEOQUALITYINDEXUPDATEREASON_CPU_USAGE")]
        CpuUsage = 1,
    }
}
