/*
 * Stand-in for the native media engine "fiberclient" in the release that the local media facade
 * SeldaNix.MediaFacade.Core is written for (its P/Invoke declarations are in
 * 016_SeldaNixMediaFacade/src/Interop/MediaClientNativeMethods.cs). That release exports functions
 * of the same names as the one in stubs/fiberclient (007's FiberNativeMethods) with other
 * parameter structs and listener functions, so it is its own library: Mono maps "fiberclient"
 * to it for SeldaNix.MediaFacade.Core alone, through SeldaNix.MediaFacade.Core.dll.config.
 *
 * It is not a media engine: it captures, encodes, sends and renders nothing and opens no
 * connection. It keeps the handle's state (initialized, connected, local mute states, content
 * share, registered listeners) and, where the facade waits for the engine, calls the registered
 * listeners on the calling thread with the engine's event names. It has no devices and no
 * displays; the structs it is handed are not read.
 *
 * Built by 016_SeldaNixMediaFacade/SeldaNixMediaFacade.csproj with the machine's gcc into
 * libfiberclient-facade.so.
 */
#define _GNU_SOURCE /* strcasestr */
#include <stdint.h>
#include <stdlib.h>
#include <stdio.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

/* ---- listener functions (016_SeldaNixMediaFacade/src/Interop/MediaFacadeCppLib.cs) ---- */
typedef void (*MediaEventCallback)(const char *eventType, const char *eventData);
typedef void (*MediaDegradationEventCallback)(const char *message);
typedef void (*MediaDeviceEventCallback)(const char *changeData);
typedef void (*DisplayDeviceEventCallback)(uint8_t layoutChanged, uint8_t endSharing);
typedef void (*MediaStreamAttachedCallback)(int32_t streamType, int32_t streamIndex);
typedef void (*MediaStreamDetachedCallback)(int32_t streamType, int32_t streamIndex, const char *videoFrameData);
/* the managed bool of this callback is a 4-byte BOOL */
typedef void (*MediaSessionStatsReceivedCallback)(const char *statistics, int32_t error);
typedef void (*RdcEventCallback)(int32_t messageType, const char *data);

/* the engine's stream type of a participant camera (MediaClientInteropTypes.MediaStreamType.Camera) */
#define STREAM_TYPE_CAMERA 0

typedef struct {
    MediaEventCallback mediaEvent;
    MediaDegradationEventCallback degradation;
    MediaDeviceEventCallback deviceEvent;
    DisplayDeviceEventCallback displayEvent;
    MediaStreamAttachedCallback streamAttached;
    MediaStreamDetachedCallback streamDetached;
    MediaSessionStatsReceivedCallback stats;
    int initialized, connected, audioMuted, videoMuted, sharing, sharePaused, videoEffects;
} Engine;

typedef struct { Engine *engine; RdcEventCallback callback; } RdcSession;

static void raise_event(Engine *e, const char *type, const char *data)
{
    if (e && e->mediaEvent) e->mediaEvent(type, data ? data : "");
}

/* ---- handle and media stack ---- */
EXPORT Engine *BJN_CreateHandle(const void *settings) { (void)settings; return calloc(1, sizeof(Engine)); }
EXPORT void BJN_DestroyHandle(Engine *e) { free(e); }

EXPORT uint8_t BJN_Initialize(Engine *e, const void *settings)
{
    (void)settings;
    if (e->initialized) return 0;
    e->initialized = 1;
    raise_event(e, "MEDIA_CLIENT_INITIALIZED", "{}");
    return 1;
}

EXPORT uint8_t BJN_Deinitialize(Engine *e)
{
    if (!e->initialized) return 0;
    e->initialized = e->connected = 0;
    return 1;
}

/* ---- listeners ---- */
EXPORT uint8_t BJN_RegisterMediaEventListener(Engine *e, MediaEventCallback cb) { e->mediaEvent = cb; return 1; }
EXPORT uint8_t BJN_UnregisterMediaEventListener(Engine *e) { e->mediaEvent = NULL; return 1; }
EXPORT uint8_t BJN_RegisterMediaDegradationListener(Engine *e, MediaDegradationEventCallback cb) { e->degradation = cb; return 1; }
EXPORT uint8_t BJN_UnregisterMediaDegradationListener(Engine *e) { e->degradation = NULL; return 1; }
EXPORT uint8_t BJN_RegisterMediaDeviceEventListener(Engine *e, MediaDeviceEventCallback cb) { e->deviceEvent = cb; return 1; }
EXPORT uint8_t BJN_UnregisterMediaDeviceEventListener(Engine *e) { e->deviceEvent = NULL; return 1; }
EXPORT uint8_t BJN_RegisterDisplayDeviceEventListener(Engine *e, DisplayDeviceEventCallback cb) { e->displayEvent = cb; return 1; }
EXPORT uint8_t BJN_UnregisterDisplayDeviceEventListener(Engine *e) { e->displayEvent = NULL; return 1; }
EXPORT uint8_t BJN_RegisterMediaStreamManagerListeners(Engine *e, MediaStreamAttachedCallback attached, MediaStreamDetachedCallback detached)
{
    e->streamAttached = attached;
    e->streamDetached = detached;
    return 1;
}
EXPORT uint8_t BJN_UnregisterMediaStreamManagerListeners(Engine *e) { e->streamAttached = NULL; e->streamDetached = NULL; return 1; }
EXPORT uint8_t BJN_RegisterMediaSessionStatisticsListener(Engine *e, MediaSessionStatsReceivedCallback cb) { e->stats = cb; return 1; }
EXPORT uint8_t BJN_UnregisterMediaSessionStatisticsListener(Engine *e) { e->stats = NULL; return 1; }

/* A stream's frame listeners are accepted; the stand-in renders no frames to send them. */
EXPORT uint8_t BJN_RegisterMediaStreamListeners(Engine *e, int32_t type, int32_t index, void *frame, void *size, void *error) { (void)e; (void)type; (void)index; (void)frame; (void)size; (void)error; return 1; }
EXPORT uint8_t BJN_UnregisterMediaStreamListeners(Engine *e, int32_t type, int32_t index) { (void)e; (void)type; (void)index; return 1; }

/* ---- media session ---- */
EXPORT uint8_t BJN_Connect(Engine *e, const void *settings)
{
    (void)settings;
    if (!e->initialized || e->connected) return 0;
    e->connected = 1;
    raise_event(e, "MEDIA_SESSION_CONNECTED", "");
    /* the meeting's first participant camera */
    if (e->streamAttached) e->streamAttached(STREAM_TYPE_CAMERA, 0);
    return 1;
}

EXPORT uint8_t BJN_Disconnect(Engine *e)
{
    if (!e->connected) return 0;
    e->connected = e->sharing = e->sharePaused = 0;
    if (e->streamDetached) e->streamDetached(STREAM_TYPE_CAMERA, 0, "");
    raise_event(e, "MEDIA_SESSION_DISCONNECTED", "");
    return 1;
}

EXPORT uint8_t BJN_MuteLocalAudio(Engine *e, uint8_t state)
{
    e->audioMuted = state != 0;
    raise_event(e, e->audioMuted ? "LOCAL_AUDIO_MUTED" : "LOCAL_AUDIO_UNMUTED", "");
    return 1;
}

EXPORT uint8_t BJN_MuteLocalVideo(Engine *e, uint8_t state)
{
    e->videoMuted = state != 0;
    raise_event(e, e->videoMuted ? "LOCAL_VIDEO_MUTED" : "LOCAL_VIDEO_UNMUTED", "");
    return 1;
}

EXPORT uint32_t BJN_GetMicrophoneLevel(Engine *e) { return e->audioMuted ? 0 : 1; }
EXPORT int32_t BJN_GetMaxVideoQualityIndex(Engine *e) { (void)e; return 4; }
EXPORT char *BJN_GetMediaConstraints(Engine *e, int32_t architecture) { (void)e; (void)architecture; return strdup("{}"); }
EXPORT char *BJN_GetMediaDevices(Engine *e) { (void)e; return strdup("{\"audioIn\":[],\"audioOut\":[],\"videoIn\":[]}"); }
EXPORT char *BJN_GetDisplayDevices(Engine *e) { (void)e; return strdup("[]"); }
/* no frames are kept: the facade reports that no frame data came back */
EXPORT char *BJN_GetLastFrameForMediaStream(Engine *e, int32_t type, int32_t index) { (void)e; (void)type; (void)index; return NULL; }
EXPORT char *BJN_GetLastFrameForParticipant(Engine *e, uint32_t key) { (void)e; (void)key; return NULL; }

/* ---- content share and collaboration ---- */
static uint8_t share_event(Engine *e, int ok, const char *type)
{
    if (!ok) return 0;
    raise_event(e, type, "");
    return 1;
}
EXPORT uint8_t BJN_StartContentShare(Engine *e, const void *s)
{
    (void)s;
    if (!e->connected || e->sharing) return 0;
    e->sharing = 1;
    return share_event(e, 1, "CONTENT_SEND_STARTED");
}
EXPORT uint8_t BJN_StopContentShare(Engine *e)
{
    int ok = e->sharing;
    e->sharing = e->sharePaused = 0;
    return share_event(e, ok, "CONTENT_SEND_STOPPED");
}
EXPORT uint8_t BJN_PauseContentShare(Engine *e)
{
    int ok = e->sharing && !e->sharePaused;
    if (ok) e->sharePaused = 1;
    return share_event(e, ok, "CONTENT_SEND_PAUSED");
}
EXPORT uint8_t BJN_ResumeContentShare(Engine *e)
{
    int ok = e->sharing && e->sharePaused;
    if (ok) e->sharePaused = 0;
    return share_event(e, ok, "CONTENT_SEND_RESUMED");
}
EXPORT uint8_t BJN_AcquireCollaborationToken(Engine *e, const void *s)
{
    (void)s;
    if (!e->connected) return 0;
    raise_event(e, "COLLABORATION_TOKEN_EVENT", "{\"tokenStatus\":\"granted\"}");
    return 1;
}
EXPORT uint8_t BJN_ReleaseCollaborationToken(Engine *e)
{
    raise_event(e, "COLLABORATION_TOKEN_EVENT", "{\"tokenStatus\":\"released\"}");
    return 1;
}
EXPORT uint8_t BJN_RevokeCollaborationToken(Engine *e)
{
    raise_event(e, "COLLABORATION_TOKEN_REVOKE_COMPLETED", "{}");
    return 1;
}

/* ---- statistics ---- */
/* MediaClientInteropTypes.MediaSessionStatsFilter and MediaSessionStatsRequest, passed by value (ANSI strings) */
typedef struct { const char *Filter; const char *VideoStreamFilter; } StatsFilter;
typedef struct { StatsFilter Filter; const char *UserData; } StatsRequest;

/* Appends text to the statistics JSON; what does not fit is cut off (the buffer holds far more than is written). */
static void put(char *json, const char *text)
{
    size_t len = strlen(json);
    if (len < 4095) strncat(json, text, 4095 - len);
}

/* Appends a JSON string (quoted, with quotes, backslashes and control characters escaped). */
static void put_string(char *json, const char *text)
{
    char c[8];
    put(json, "\"");
    for (; text && *text; text++) {
        if (*text == '"' || *text == '\\') snprintf(c, sizeof c, "\\%c", *text);
        else if ((unsigned char)*text < 0x20) snprintf(c, sizeof c, "\\u%04x", *text);
        else snprintf(c, sizeof c, "%c", *text);
        put(json, c);
    }
    put(json, "\"");
}

/* Whether the filter (names of SeldaNix.MediaClient.DTOs.MediaSessionStatsTypes, comma-separated) asks for a
 * section: an empty filter or All asks for every one; Local stands for what is sent, Remote for what is received. */
static int asks(const char *filter, const char *section, const char *side)
{
    return !filter || !*filter || strcasestr(filter, "All") || strcasestr(filter, section) || strcasestr(filter, side);
}

/* Reports the statistics of what the stand-in holds: the request it answers, the microphone level while
 * connected, the participant camera it receives while connected, and the camera and content share it sends
 * while they are on. Nothing flows, so there are no byte, loss or bitrate counts. */
static uint8_t send_statistics(Engine *e, const StatsRequest *request)
{
    char json[4096] = "{";
    const char *filter = request ? request->Filter.Filter : NULL;
    if (!e->initialized) return 0;
    if (request) {
        put(json, "\"request\":{\"filter\":{\"filter\":");
        put_string(json, request->Filter.Filter);
        put(json, ",\"videoStreamFilter\":");
        put_string(json, request->Filter.VideoStreamFilter);
        put(json, "},\"userData\":");
        put_string(json, request->UserData);
        put(json, "},");
    }
    if (e->connected && asks(filter, "Audio", "Local"))
        put(json, e->audioMuted ? "\"audioStats\":{\"transmitLevel\":0,\"audioStreamStats\":{}},"
                                : "\"audioStats\":{\"transmitLevel\":1,\"audioStreamStats\":{}},");
    put(json, "\"videoStats\":{\"videoReceiveStats\":[");
    if (e->connected && asks(filter, "VideoReceive", "Remote"))
        put(json, "{\"mediaStreamKey\":\"Camera-0\",\"mediaStreamDirection\":\"receive\"}");
    put(json, "],\"videoTransmitStats\":[");
    if (e->connected && !e->videoMuted && asks(filter, "VideoSend", "Local"))
        put(json, "{\"mediaStreamKey\":\"Camera-0\",\"mediaStreamDirection\":\"transmit\"}");
    if (e->sharing && !e->sharePaused && asks(filter, "ContentSend", "Local"))
        put(json, json[strlen(json) - 1] == '[' ? "{\"mediaStreamKey\":\"ScreenShare-0\",\"mediaStreamDirection\":\"transmit\"}"
                                                : ",{\"mediaStreamKey\":\"ScreenShare-0\",\"mediaStreamDirection\":\"transmit\"}");
    put(json, "]}}");
    if (e->stats) e->stats(json, 0);
    return 1;
}

EXPORT uint8_t BJN_RequestAllMediaSessionStatistics(Engine *e)
{
    return send_statistics(e, NULL);
}
EXPORT uint8_t BJN_RequestMediaSessionStatistics(Engine *e, StatsRequest request)
{
    return send_statistics(e, &request);
}

/* ---- video effects ---- */
EXPORT uint8_t BJN_EnableVideoEffects(Engine *e) { e->videoEffects = 1; return 1; }
EXPORT uint8_t BJN_DisableVideoEffects(Engine *e) { e->videoEffects = 0; return 1; }
EXPORT int32_t BJN_GetVideoEffectType(Engine *e) { (void)e; return 0; }

/* ---- calls the stand-in accepts with nothing to do (no devices, media or files) ---- */
#define ACCEPT(name) EXPORT uint8_t name(Engine *e) { (void)e; return 1; }
ACCEPT(BJN_SetMediaConfiguration) ACCEPT(BJN_ResetMediaConfiguration) ACCEPT(BJN_ShowLocalVideo)
ACCEPT(BJN_SetLocalVideoMirrorMode) ACCEPT(BJN_SelectMediaDevices) ACCEPT(BJN_SetAudioDebuggingMode)
ACCEPT(BJN_SetAudioStateDumpingMode) ACCEPT(BJN_SetAudioCaptureMode) ACCEPT(BJN_StartAudioFilePlayback)
ACCEPT(BJN_StopAudioFilePlayback) ACCEPT(BJN_InitializeVideoEffects) ACCEPT(BJN_DeinitializeVideoEffects)
ACCEPT(BJN_SetBlurVideoEffect) ACCEPT(BJN_SetBackgroundVideoEffect) ACCEPT(BJN_EnablePersonFraming)
ACCEPT(BJN_SetLightingVideoEffect) ACCEPT(BJN_UpdateMediaFlowState) ACCEPT(BJN_SetVideoReceiveQuality)
ACCEPT(BJN_UpdateVideoStreamLayoutSettings) ACCEPT(BJN_ResetMediaStream) ACCEPT(BJN_ResetAllMediaStreams)
ACCEPT(BJN_SetStreamProperty) ACCEPT(BJN_SelectAudioConference) ACCEPT(BJN_CameraPhotoCaptureToFile)
ACCEPT(BJN_EnableHDCameraCapture) ACCEPT(BJN_UpdateVideoFrameCacheSettings) ACCEPT(BJN_ClearVideoFrameCache)
ACCEPT(BJN_StartContentShareReflection) ACCEPT(BJN_StopContentShareReflection) ACCEPT(BJN_StartAudioContentShare)
ACCEPT(BJN_StopAudioContentShare) ACCEPT(BJN_SubscribeToVideoShareSession) ACCEPT(BJN_UnsubscribeFromVideoShareSession)
ACCEPT(BJN_SetProperty) ACCEPT(BJN_SendCommand) ACCEPT(BJN_SendAudioDeviceStats) ACCEPT(BJN_StartVideoComposition)
ACCEPT(BJN_StopVideoComposition) ACCEPT(BJN_UpdateVideoCompositionSettings)

/* ---- remote desktop control ---- */
EXPORT RdcSession *RALSATIX_RdcInitialize(Engine *e, RdcEventCallback cb)
{
    RdcSession *s = calloc(1, sizeof(RdcSession));
    s->engine = e;
    s->callback = cb;
    return s;
}
EXPORT void RALSATIX_RdcDeinitialize(RdcSession *s) { free(s); }
EXPORT uint8_t RALSATIX_RdcRelease(RdcSession *s, const char *guid) { (void)s; (void)guid; return 1; }
EXPORT uint8_t RALSATIX_RdcRequest(RdcSession *s, const void *settings) { (void)s; (void)settings; return 1; }
EXPORT uint8_t RALSATIX_RdcGrantStatus(RdcSession *s, const void *settings) { (void)s; (void)settings; return 1; }
EXPORT uint8_t RALSATIX_RdcSendEvent(RdcSession *s, const void *events, int32_t count) { (void)s; (void)events; return count >= 0; }
EXPORT void RALSATIX_RdcEnableMouseCoordinatesConvertion(RdcSession *s) { (void)s; }
