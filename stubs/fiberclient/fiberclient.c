/*
 * Stand-in for the native media engine "fiberclient" (the library that SeldaNix.MediaClient
 * calls through P/Invoke in 007_SeldaNixMediaClient/src/Interop/FiberNativeMethods.cs).
 *
 * It is not a media engine: it captures, encodes, sends and renders nothing and opens no
 * connection. It exports the BJN_* functions the managed side declares, with matching
 * signatures, keeps what it is given (handle, settings, mute and video states, selected devices,
 * registered callbacks) and answers the queries from that state. Where the managed side waits for
 * the engine (initialized, connected, muted, streams attached...), it calls the registered
 * callbacks on the calling thread. Its device layer is a fixed set of devices (a built-in
 * microphone and speaker, a USB headset and a camera); its desktop is one display.
 *
 * Built by 007_SeldaNixMediaClient/SeldaNixMediaClient.csproj with the machine's gcc into
 * libfiberclient.so; Mono finds it through SeldaNix.MediaClient.dll.config.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))
#define MAX_STR 1024
#define MAX_TURN_SERVERS 9
#define MAX_LISTENERS 16

typedef uint16_t wchar16; /* CharSet.Unicode strings arrive as UTF-16 */

/* ---- callbacks (MediaEventCallback.cs, MediaStreamAttachedCallback.cs, ...) ---- */
typedef void (*MediaEventCallback)(const char *eventType, const char *eventData);
typedef void (*MediaDegradationEventCallback)(const char *message);
typedef void (*MediaDeviceEventCallback)(const char *changeData);
typedef void (*MediaStreamAttachedCallback)(int32_t streamType, int32_t streamIndex);
typedef void (*MediaStreamDetachedCallback)(int32_t streamType, int32_t streamIndex);
typedef void (*FrameArrivedCallback)(void *surface, int32_t width, int32_t height, uint32_t csrc);
typedef void (*FrameSizeChangedCallback)(void *surface, int32_t width, int32_t height);
typedef void (*StreamErrorCallback)(int32_t errorCode, const char *errorMessage);
typedef void (*DisplayDeviceEventCallback)(int32_t layoutChanged, int32_t endSharing);
typedef void (*RdcEventCallback)(int32_t messageType, const char *data);

/* ---- interop structs (FiberInteropTypes.*.cs), sequential layout ---- */
typedef struct {
    uint8_t EnableCrashDumpOutput;
    uint8_t EnableCrashReporter;
    uint8_t EnableExceptionHandling;
    wchar16 CrashReporterAppPath[MAX_STR];
    wchar16 CrashDumpLocation[MAX_STR];
} MediaClientCrashHandlerSettingsInterop;

typedef struct {
    int32_t ClientPlatformType;
    wchar16 UserAgent[MAX_STR];
    wchar16 AppVersion[MAX_STR];
    wchar16 ConfigPath[MAX_STR];
    wchar16 ConfigFileName[MAX_STR];
    wchar16 LogPath[MAX_STR];
    wchar16 LogPrefix[MAX_STR];
    MediaClientCrashHandlerSettingsInterop CrashHandlerSettings;
} MediaClientSettingsInterop;

typedef struct {
    int32_t CaptureSessionType, Width, Height, FrameRate;
    uint8_t MirrorView;
} MediaVideoCaptureSettingsInterop;

typedef struct {
    int32_t CaptureSessionType, Width, Height, FrameRate;
    wchar16 CapturerAppPath[MAX_STR];
} MediaContentCaptureSettingsInterop;

typedef struct {
    int32_t CreateMode, DeviceMode, TextureFilterMode;
} MediaRenderSettingsInterop;

typedef struct {
    uint8_t AutoEnableLocalVideoPreview;
    uint8_t MirrorView;
    void *Hwnd;
    uint8_t IsVideoCaptureSettingsSet;
    MediaVideoCaptureSettingsInterop MediaVideoCaptureSettings;
    uint8_t IsContentCaptureSettingsSet;
    MediaContentCaptureSettingsInterop MediaContentCaptureSettings;
    uint8_t IsRenderSettingsSet;
    MediaRenderSettingsInterop MediaRenderSettings;
} MediaClientInitializationSettingsInterop;

typedef struct {
    uint8_t IsOutgoingAudioMuted, IsOutgoingVideoMuted, IsIncomingAudioEnabled;
    uint8_t IsIncomingVideoEnabled, IsContentStreamEnabled, IsAuxiliaryAudioSendEnabled;
} MediaFlowStateInterop;

typedef struct {
    const char *Protocol, *Address, *Username, *Password, *Hostname;
    uint32_t Port, Priority, Bandwidth;
} TurnServerInterop;

typedef struct {
    char DCPSerialNumber[MAX_STR];
    char DCPIpAddress[MAX_STR];
    char CallGuid[MAX_STR];
    uint32_t DCPSipPort;
} NativeDCPSettings;

typedef struct {
    int32_t MediaArchitectureType;
    const char *MeetingId, *MeetingGuid, *EndpointGuid, *EndpointName, *PairingCode, *Version;
    const char *MeetingFeatures, *UserData, *OverrideConfigXml;
    int32_t MaxBandwidth;
    MediaFlowStateInterop MediaFlowState;
    uint8_t ForceTurn;
    uint32_t TurnServerCount;
    TurnServerInterop TurnServers[MAX_TURN_SERVERS];
    const char *MediaDegradationSettings;
    uint8_t EnableAudioDebugging;
    uint8_t EnableRdc;
    NativeDCPSettings DCPSettings;
} MediaSessionConnectSettingsInterop;

typedef struct {
    uint8_t EnableLocalAudioPlayback;
} AudioContentShareSettingsInterop;

typedef struct {
    int32_t ContentShareType;
    uint8_t ShowSharingBorder;
    wchar16 SharingBorderTitleText[MAX_STR];
    wchar16 SharingBorderStopText[MAX_STR];
    wchar16 MonitorName[MAX_STR];
    wchar16 MonitorId[MAX_STR];
    wchar16 MonitorSlot[MAX_STR];
    wchar16 ApplicationName[MAX_STR];
    int32_t AppId;
    wchar16 WindowTitle[MAX_STR];
    uint64_t WindowHandle;
    uint8_t ExcludeTitleBarFromCapture;
    wchar16 SharingBorderStopRdcText[MAX_STR];
    wchar16 DeviceId[MAX_STR];
    wchar16 DeviceName[MAX_STR];
    uint8_t EnableAudioSharing;
    AudioContentShareSettingsInterop AudioShareSettings;
} ContentShareSettingsInterop;

typedef struct {
    int32_t VarType;
    uint8_t BooleanValue;
    int32_t IntegerValue;
    const wchar16 *StringValue;
} VariantObjectInterop;

typedef struct {
    const wchar16 *Key;
    VariantObjectInterop Value;
} PropertyObjectInterop;

typedef struct {
    uint8_t SpeakerMasterVolumeSet, SpeakerSessionVolumeSet, MicrophoneMasterVolumeSet, SpeakerMuted;
    int32_t SpeakerVolumeLevel;
    uint8_t SpeakerSessionVolumeMuted;
    int32_t SpeakerSessionVolumeLevel;
    uint8_t MicrophoneMuted;
    int32_t MicrophoneVolumeLevel;
} AudioDeviceStatsInterop;

typedef struct {
    int32_t Type;
    union {
        struct { uint16_t PosX, PosY; } MouseMove;
        struct { uint16_t MousePressButtonNumber, PosX, PosY; } MouseKeyOrDrag;
        struct { uint16_t PosX, PosY; int16_t DeltaX, DeltaY; } MouseScroll;
        struct { uint16_t KeyCode; } Keyboard;
    } Union;
} ClientRdcEventInterop;

/* ---- engine state ---- */
enum { STREAM_LOCAL = 1, STREAM_REMOTE = 2, STREAM_CONTENT = 3 };
enum { DEVICE_AUDIO_IN, DEVICE_AUDIO_OUT, DEVICE_VIDEO_IN, DEVICE_KINDS };

typedef struct {
    int32_t streamType, streamIndex;
    FrameArrivedCallback frameArrived;
    FrameSizeChangedCallback frameSizeChanged;
    StreamErrorCallback streamError;
} StreamListener;

typedef struct {
    int kind;
    const char *id, *name, *hardwareId, *connectionType;
    int builtIn, jackAvailable;
} Device;

/* The device layer of the stand-in: what a machine with a headset plugged in reports. */
static const Device Devices[] = {
    { DEVICE_AUDIO_IN, "mic-builtin", "Microphone (Built-in)", "HDAUDIO\\FUNC_01&VEN_10EC&DEV_0256\\1", "builtIn", 1, 1 },
    { DEVICE_AUDIO_IN, "mic-headset", "Headset Microphone", "USB\\VID_0B0E&PID_0422\\1&2", "usb", 0, 1 },
    { DEVICE_AUDIO_OUT, "spk-builtin", "Speakers (Built-in)", "HDAUDIO\\FUNC_01&VEN_10EC&DEV_0256\\2", "builtIn", 1, 1 },
    { DEVICE_AUDIO_OUT, "spk-headset", "Headset Earphone", "USB\\VID_0B0E&PID_0422\\1&2", "usb", 0, 1 },
    { DEVICE_VIDEO_IN, "cam-builtin", "Integrated Camera", "\\\\?\\usb#vid_04f2&pid_b6dd&mi_00#6&1", "builtIn", 1, 1 },
};
#define DEVICE_COUNT ((int)(sizeof(Devices) / sizeof(Devices[0])))

typedef struct {
    int platformType;
    char userAgent[MAX_STR];
    char appVersion[MAX_STR];
    int initialized;
    int autoPreview, mirrorView;
    int connected;
    char meetingId[MAX_STR];
    char meetingFeatures[MAX_STR];
    MediaFlowStateInterop flowState;
    int audioMuted, videoMuted, localVideoShown;
    int presenting, reflecting, audioSharing;
    int selected[DEVICE_KINDS]; /* index into Devices */
    MediaEventCallback messageCallback;
    MediaDegradationEventCallback degradationCallback;
    MediaDeviceEventCallback deviceCallback;
    DisplayDeviceEventCallback desktopCallback;
    MediaStreamAttachedCallback streamAttached;
    MediaStreamDetachedCallback streamDetached;
    StreamListener listeners[MAX_LISTENERS];
    int listenerCount;
    int propertyCount;
    AudioDeviceStatsInterop lastAudioStats;
} FiberHandle;

typedef struct {
    FiberHandle *owner;
    RdcEventCallback callback;
    char controller[MAX_STR];
    int eventCount;
} RdcSession;

/* ---- helpers ---- */
static void narrow(char *dst, const wchar16 *src, size_t max)
{
    size_t i = 0;
    if (src != NULL)
        for (; i + 1 < max && src[i] != 0; i++)
            dst[i] = src[i] < 0x80 ? (char)src[i] : '?';
    dst[i] = 0;
}

static void copy_str(char *dst, const char *src)
{
    snprintf(dst, MAX_STR, "%s", src ? src : "");
}

static void send_message(FiberHandle *h, const char *type, const char *data)
{
    if (h->messageCallback != NULL)
        h->messageCallback(type, data ? data : "{}");
}

static void attach_stream(FiberHandle *h, int type, int index)
{
    if (h->streamAttached != NULL)
        h->streamAttached(type, index);
}

static void detach_stream(FiberHandle *h, int type, int index)
{
    if (h->streamDetached != NULL)
        h->streamDetached(type, index);
}

static int first_device(int kind, int builtIn)
{
    for (int i = 0; i < DEVICE_COUNT; i++)
        if (Devices[i].kind == kind && Devices[i].builtIn == builtIn)
            return i;
    return -1;
}

/* Finds "key" as an object key (followed by ':') at or after from; returns the char after ':'. */
static const char *find_key(const char *json, const char *key)
{
    size_t len = strlen(key);
    for (const char *p = json; (p = strchr(p, '"')) != NULL; p++) {
        if (strncmp(p + 1, key, len) == 0 && p[len + 1] == '"') {
            const char *q = p + len + 2;
            while (*q == ' ' || *q == '\t' || *q == '\r' || *q == '\n')
                q++;
            if (*q == ':')
                return q + 1;
        }
    }
    return NULL;
}

/* Reads the string value of "key" inside the object that starts at obj. */
static int read_string(const char *obj, const char *key, char *out, size_t max)
{
    const char *end = strchr(obj, '}');
    const char *v = find_key(obj, key);
    if (v == NULL || (end != NULL && v > end))
        return 0;
    while (*v == ' ')
        v++;
    if (*v != '"')
        return 0;
    size_t i = 0;
    for (v++; *v && *v != '"' && i + 1 < max; v++)
        out[i++] = *v;
    out[i] = 0;
    return 1;
}

static const char *KindNames[DEVICE_KINDS] = { "audioIn", "audioOut", "videoIn" };

static void append(char **buf, size_t *len, size_t *cap, const char *text)
{
    size_t n = strlen(text);
    if (*len + n + 1 > *cap) {
        *cap = (*len + n + 1) * 2;
        *buf = realloc(*buf, *cap);
    }
    memcpy(*buf + *len, text, n + 1);
    *len += n;
}

static void append_json_string(char **buf, size_t *len, size_t *cap, const char *text)
{
    char one[3] = { 0 };
    append(buf, len, cap, "\"");
    for (const char *p = text; *p; p++) {
        if (*p == '"' || *p == '\\') {
            one[0] = '\\';
            one[1] = *p;
        } else {
            one[0] = *p;
            one[1] = 0;
        }
        append(buf, len, cap, one);
    }
    append(buf, len, cap, "\"");
}

static char *device_list_json(FiberHandle *h)
{
    size_t len = 0, cap = 1024;
    char *buf = malloc(cap);
    buf[0] = 0;
    append(&buf, &len, &cap, "{\"mediaDeviceCollection\":{");
    for (int kind = 0; kind < DEVICE_KINDS; kind++) {
        int first = 1;
        char head[64];
        snprintf(head, sizeof head, "%s\"%s\":[", kind ? "," : "", KindNames[kind]);
        append(&buf, &len, &cap, head);
        for (int i = 0; i < DEVICE_COUNT; i++) {
            const Device *d = &Devices[i];
            char flags[256];
            if (d->kind != kind)
                continue;
            append(&buf, &len, &cap, first ? "{" : ",{");
            first = 0;
            snprintf(flags, sizeof flags, "\"deviceType\":\"%s\",\"deviceId\":", KindNames[kind]);
            append(&buf, &len, &cap, flags);
            append_json_string(&buf, &len, &cap, d->id);
            append(&buf, &len, &cap, ",\"deviceName\":");
            append_json_string(&buf, &len, &cap, d->name);
            append(&buf, &len, &cap, ",\"hardwareId\":");
            append_json_string(&buf, &len, &cap, d->hardwareId);
            snprintf(flags, sizeof flags,
                     ",\"connectionType\":\"%s\",\"isBuiltIn\":%s,\"isDefault\":%s,\"isJackAvailable\":%s,\"isSelected\":%s}",
                     d->connectionType, d->builtIn ? "true" : "false",
                     i == first_device(kind, 1) ? "true" : "false",
                     d->jackAvailable ? "true" : "false",
                     h != NULL && h->selected[kind] == i ? "true" : "false");
            append(&buf, &len, &cap, flags);
        }
        append(&buf, &len, &cap, "]");
    }
    append(&buf, &len, &cap, "}}");
    return buf; /* freed by the marshaller */
}

#define HANDLE_OR(h, value) do { if ((h) == NULL) return (value); } while (0)

/* ---- general ---- */
EXPORT FiberHandle *BJN_CreateHandle(const MediaClientSettingsInterop *settings)
{
    if (settings == NULL || settings->UserAgent[0] == 0)
        return NULL;
    FiberHandle *h = calloc(1, sizeof(FiberHandle));
    h->platformType = settings->ClientPlatformType;
    narrow(h->userAgent, settings->UserAgent, MAX_STR);
    narrow(h->appVersion, settings->AppVersion, MAX_STR);
    for (int kind = 0; kind < DEVICE_KINDS; kind++)
        h->selected[kind] = first_device(kind, 1);
    return h;
}

EXPORT void BJN_DestroyHandle(FiberHandle *h)
{
    free(h);
}

EXPORT uint8_t BJN_Initialize(FiberHandle *h, const MediaClientInitializationSettingsInterop *settings)
{
    HANDLE_OR(h, 0);
    if (settings == NULL || h->initialized)
        return 0;
    h->initialized = 1;
    h->autoPreview = settings->AutoEnableLocalVideoPreview;
    h->mirrorView = settings->IsVideoCaptureSettingsSet ? settings->MediaVideoCaptureSettings.MirrorView : settings->MirrorView;
    char data[MAX_STR * 2 + 64];
    snprintf(data, sizeof data, "{\"userAgent\":\"%s\",\"appVersion\":\"%s\"}", h->userAgent, h->appVersion);
    send_message(h, "MEDIA_CLIENT_INITIALIZED", data);
    if (h->autoPreview) {
        h->localVideoShown = 1;
        attach_stream(h, STREAM_LOCAL, 0);
    }
    return 1;
}

EXPORT uint8_t BJN_Deinitialize(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    if (!h->initialized)
        return 0;
    if (h->localVideoShown)
        detach_stream(h, STREAM_LOCAL, 0);
    h->initialized = h->connected = h->localVideoShown = 0;
    return 1;
}

EXPORT uint8_t BJN_RegisterMessageCallback(FiberHandle *h, MediaEventCallback callback)
{
    HANDLE_OR(h, 0);
    h->messageCallback = callback;
    return callback != NULL;
}

EXPORT uint8_t BJN_UnregisterMessageCallback(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    h->messageCallback = NULL;
    return 1;
}

EXPORT uint8_t BJN_RegisterMediaDegradationCallback(FiberHandle *h, MediaDegradationEventCallback callback)
{
    HANDLE_OR(h, 0);
    h->degradationCallback = callback;
    return callback != NULL;
}

EXPORT uint8_t BJN_UnregisterMediaDegradationCallback(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    h->degradationCallback = NULL;
    return 1;
}

/* ---- connection ---- */
EXPORT uint8_t BJN_Connect(FiberHandle *h, const MediaSessionConnectSettingsInterop *settings)
{
    HANDLE_OR(h, 0);
    if (!h->initialized || h->connected || settings == NULL || settings->MeetingId == NULL || settings->MeetingId[0] == 0)
        return 0;
    h->connected = 1;
    copy_str(h->meetingId, settings->MeetingId);
    copy_str(h->meetingFeatures, settings->MeetingFeatures);
    h->flowState = settings->MediaFlowState;
    h->audioMuted = settings->MediaFlowState.IsOutgoingAudioMuted;
    h->videoMuted = settings->MediaFlowState.IsOutgoingVideoMuted;
    char data[MAX_STR + 32];
    snprintf(data, sizeof data, "{\"meetingId\":\"%s\"}", h->meetingId);
    send_message(h, "MEDIA_SESSION_CONNECTED", data);
    if (settings->MediaFlowState.IsIncomingVideoEnabled)
        attach_stream(h, STREAM_REMOTE, 0);
    return 1;
}

EXPORT uint8_t BJN_Disconnect(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    if (!h->connected)
        return 0;
    if (h->flowState.IsIncomingVideoEnabled)
        detach_stream(h, STREAM_REMOTE, 0);
    if (h->presenting)
        detach_stream(h, STREAM_CONTENT, 0);
    h->connected = h->presenting = h->reflecting = h->audioSharing = 0;
    send_message(h, "MEDIA_SESSION_DISCONNECTED", NULL);
    return 1;
}

EXPORT uint8_t BJN_UpdateMediaFlowState(FiberHandle *h, const MediaFlowStateInterop *state)
{
    HANDLE_OR(h, 0);
    if (state == NULL || !h->connected)
        return 0;
    if (state->IsIncomingVideoEnabled != h->flowState.IsIncomingVideoEnabled) {
        if (state->IsIncomingVideoEnabled)
            attach_stream(h, STREAM_REMOTE, 0);
        else
            detach_stream(h, STREAM_REMOTE, 0);
    }
    h->flowState = *state;
    return 1;
}

EXPORT uint8_t BJN_EnableMeetingFeatures(FiberHandle *h, const char *features)
{
    HANDLE_OR(h, 0);
    copy_str(h->meetingFeatures, features);
    return 1;
}

/* ---- control ---- */
EXPORT uint8_t BJN_ShowLocalVideo(FiberHandle *h, uint8_t enable)
{
    HANDLE_OR(h, 0);
    if (!h->initialized)
        return 0;
    if (enable && !h->localVideoShown)
        attach_stream(h, STREAM_LOCAL, 0);
    else if (!enable && h->localVideoShown)
        detach_stream(h, STREAM_LOCAL, 0);
    h->localVideoShown = enable != 0;
    return 1;
}

EXPORT uint8_t BJN_MuteLocalAudio(FiberHandle *h, uint8_t muteState)
{
    HANDLE_OR(h, 0);
    if (!h->initialized)
        return 0;
    if (h->audioMuted != (muteState != 0)) {
        h->audioMuted = muteState != 0;
        send_message(h, h->audioMuted ? "LOCAL_AUDIO_MUTED" : "LOCAL_AUDIO_UNMUTED", NULL);
    }
    return 1;
}

EXPORT uint8_t BJN_MuteLocalVideo(FiberHandle *h, uint8_t muteState)
{
    HANDLE_OR(h, 0);
    if (!h->initialized)
        return 0;
    if (h->videoMuted != (muteState != 0)) {
        h->videoMuted = muteState != 0;
        send_message(h, h->videoMuted ? "LOCAL_VIDEO_MUTED" : "LOCAL_VIDEO_UNMUTED", NULL);
    }
    return 1;
}

/* No audio is captured: an open (initialized, unmuted, selected) microphone reads a nominal level. */
EXPORT uint32_t BJN_GetMicrophoneLevel(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    return h->initialized && !h->audioMuted && h->selected[DEVICE_AUDIO_IN] >= 0 ? 50u : 0u;
}

/* ---- stream management ---- */
EXPORT uint8_t BJN_RegisterStreamManagerCallbacks(FiberHandle *h, MediaStreamAttachedCallback attached, MediaStreamDetachedCallback detached)
{
    HANDLE_OR(h, 0);
    h->streamAttached = attached;
    h->streamDetached = detached;
    /* streams already running are reported to the new listener */
    if (h->localVideoShown)
        attach_stream(h, STREAM_LOCAL, 0);
    if (h->connected && h->flowState.IsIncomingVideoEnabled)
        attach_stream(h, STREAM_REMOTE, 0);
    return attached != NULL && detached != NULL;
}

EXPORT uint8_t BJN_UnregisterStreamManagerCallbacks(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    h->streamAttached = NULL;
    h->streamDetached = NULL;
    return 1;
}

static StreamListener *find_listener(FiberHandle *h, int32_t type, int32_t index)
{
    for (int i = 0; i < h->listenerCount; i++)
        if (h->listeners[i].streamType == type && h->listeners[i].streamIndex == index)
            return &h->listeners[i];
    return NULL;
}

EXPORT uint8_t BJN_RegisterStreamListeners(FiberHandle *h, int32_t streamType, int32_t streamIndex,
                                           FrameArrivedCallback frameArrived, FrameSizeChangedCallback frameSizeChanged,
                                           StreamErrorCallback streamError)
{
    HANDLE_OR(h, 0);
    StreamListener *l = find_listener(h, streamType, streamIndex);
    if (l == NULL) {
        if (h->listenerCount == MAX_LISTENERS)
            return 0;
        l = &h->listeners[h->listenerCount++];
    }
    l->streamType = streamType;
    l->streamIndex = streamIndex;
    l->frameArrived = frameArrived;
    l->frameSizeChanged = frameSizeChanged;
    l->streamError = streamError;
    return 1;
}

EXPORT uint8_t BJN_UnregisterStreamListeners(FiberHandle *h, int32_t streamType, int32_t streamIndex)
{
    HANDLE_OR(h, 0);
    StreamListener *l = find_listener(h, streamType, streamIndex);
    if (l == NULL)
        return 0;
    *l = h->listeners[--h->listenerCount];
    return 1;
}

EXPORT uint8_t BJN_ResetStream(FiberHandle *h, int32_t streamType, int32_t streamIndex)
{
    HANDLE_OR(h, 0);
    return find_listener(h, streamType, streamIndex) != NULL;
}

EXPORT uint8_t BJN_ResetAllStreams(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    return 1;
}

EXPORT uint8_t BJN_SetStreamProperty(FiberHandle *h, int32_t streamType, int32_t streamIndex, PropertyObjectInterop property)
{
    HANDLE_OR(h, 0);
    if (property.Key == NULL || find_listener(h, streamType, streamIndex) == NULL)
        return 0;
    h->propertyCount++;
    return 1;
}

/* ---- content sharing ---- */
EXPORT uint8_t BJN_RegisterDesktopChangeNotification(FiberHandle *h, DisplayDeviceEventCallback callback)
{
    HANDLE_OR(h, 0);
    h->desktopCallback = callback;
    return callback != NULL;
}

EXPORT uint8_t BJN_UnregisterDesktopChangeNotification(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    h->desktopCallback = NULL;
    return 1;
}

EXPORT char *BJN_GetDesktopList(FiberHandle *h)
{
    const char *list = "[{\"deviceName\":\"DISPLAY1\",\"isPrimary\":true,\"rect\":{\"left\":0,\"top\":0,\"right\":1920,\"bottom\":1080}}]";
    (void)h;
    return strdup(list); /* freed by the marshaller */
}

EXPORT uint8_t BJN_StartPresentation(FiberHandle *h, const ContentShareSettingsInterop *settings)
{
    HANDLE_OR(h, 0);
    if (!h->connected || h->presenting || settings == NULL)
        return 0;
    h->presenting = 1;
    h->audioSharing = settings->EnableAudioSharing;
    send_message(h, "CONTENT_SEND_STARTED", NULL);
    attach_stream(h, STREAM_CONTENT, 0);
    return 1;
}

EXPORT uint8_t BJN_StopPresentation(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    if (!h->presenting)
        return 0;
    h->presenting = h->reflecting = 0;
    detach_stream(h, STREAM_CONTENT, 0);
    send_message(h, "CONTENT_SEND_STOPPED", NULL);
    if (h->desktopCallback != NULL)
        h->desktopCallback(0, 1);
    return 1;
}

EXPORT uint8_t BJN_StartContentShareReflection(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    if (!h->presenting)
        return 0;
    h->reflecting = 1;
    return 1;
}

EXPORT uint8_t BJN_StopContentShareReflection(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    h->reflecting = 0;
    return 1;
}

EXPORT uint8_t BJN_StartAudioContentShare(FiberHandle *h, const AudioContentShareSettingsInterop *settings)
{
    HANDLE_OR(h, 0);
    if (!h->connected || settings == NULL)
        return 0;
    h->audioSharing = 1;
    send_message(h, "CONTENT_AUDIO_SHARE_EVENT", "{\"started\":true}");
    return 1;
}

EXPORT uint8_t BJN_StopAudioContentShare(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    if (!h->audioSharing)
        return 0;
    h->audioSharing = 0;
    send_message(h, "CONTENT_AUDIO_SHARE_EVENT", "{\"started\":false}");
    return 1;
}

/* ---- RDC ---- */
EXPORT RdcSession *BJN_RdcInitialize(FiberHandle *h, RdcEventCallback callback)
{
    if (h == NULL || !h->connected)
        return NULL;
    RdcSession *s = calloc(1, sizeof(RdcSession));
    s->owner = h;
    s->callback = callback;
    return s;
}

EXPORT void BJN_RdcUninitialize(RdcSession *s)
{
    free(s);
}

EXPORT uint8_t BJN_RdcRequest(RdcSession *s, const char *controlleeGuid)
{
    HANDLE_OR(s, 0);
    return controlleeGuid != NULL && controlleeGuid[0] != 0;
}

EXPORT uint8_t BJN_RdcRelease(RdcSession *s, const char *guid)
{
    HANDLE_OR(s, 0);
    if (guid == NULL || strcmp(guid, s->controller) != 0)
        return 0;
    s->controller[0] = 0;
    return 1;
}

EXPORT uint8_t BJN_RdcGrantStatus(RdcSession *s, const char *controllerGuid, int32_t statusType)
{
    HANDLE_OR(s, 0);
    if (controllerGuid == NULL)
        return 0;
    copy_str(s->controller, statusType != 0 ? controllerGuid : "");
    return 1;
}

EXPORT uint8_t BJN_RdcSendEvent(RdcSession *s, const ClientRdcEventInterop *events, int32_t count)
{
    HANDLE_OR(s, 0);
    if (events == NULL || count < 0 || s->controller[0] == 0)
        return 0;
    s->eventCount += count;
    return 1;
}

/* ---- device management ---- */
EXPORT uint8_t BJN_RegisterDeviceChangeNotification(FiberHandle *h, MediaDeviceEventCallback callback)
{
    HANDLE_OR(h, 0);
    h->deviceCallback = callback;
    return callback != NULL;
}

EXPORT uint8_t BJN_UnregisterDeviceChangeNotification(FiberHandle *h)
{
    HANDLE_OR(h, 0);
    h->deviceCallback = NULL;
    return 1;
}

EXPORT char *BJN_GetDeviceList(FiberHandle *h)
{
    return device_list_json(h);
}

/* Takes {"mediaDeviceSelection":{"audioIn":{"deviceId":...},"audioOut":{...},"videoIn":{...}}}:
   every device named must exist; the selection then shows in the device list. */
EXPORT uint8_t BJN_SelectDeviceJSON(FiberHandle *h, const char *json)
{
    HANDLE_OR(h, 0);
    const char *selection = json != NULL ? find_key(json, "mediaDeviceSelection") : NULL;
    int chosen[DEVICE_KINDS];
    if (selection == NULL)
        return 0;
    for (int kind = 0; kind < DEVICE_KINDS; kind++) {
        const char *obj = find_key(selection, KindNames[kind]);
        char id[MAX_STR];
        chosen[kind] = h->selected[kind];
        while (obj != NULL && (*obj == ' ' || *obj == '\n'))
            obj++;
        if (obj == NULL || *obj != '{' || !read_string(obj, "deviceId", id, sizeof id) || id[0] == 0)
            continue;
        chosen[kind] = -2;
        for (int i = 0; i < DEVICE_COUNT; i++)
            if (Devices[i].kind == kind && strcmp(Devices[i].id, id) == 0)
                chosen[kind] = i;
        if (chosen[kind] == -2)
            return 0;
    }
    int changed = 0;
    for (int kind = 0; kind < DEVICE_KINDS; kind++) {
        changed |= h->selected[kind] != chosen[kind];
        h->selected[kind] = chosen[kind];
    }
    if (changed && h->deviceCallback != NULL) {
        char *list = device_list_json(h);
        h->deviceCallback(list);
        free(list);
    }
    return 1;
}

/* ---- properties / pass-through ---- */
EXPORT uint8_t BJN_SetProperty(FiberHandle *h, PropertyObjectInterop property)
{
    HANDLE_OR(h, 0);
    if (property.Key == NULL || property.Key[0] == 0)
        return 0;
    h->propertyCount++;
    return 1;
}

EXPORT uint8_t BJN_SendCommand(FiberHandle *h, const char *command, const char *parameter)
{
    HANDLE_OR(h, 0);
    (void)parameter;
    return command != NULL && command[0] != 0;
}

EXPORT uint8_t BJN_SetDebugOptions(FiberHandle *h, const char *json)
{
    HANDLE_OR(h, 0);
    return json != NULL && json[0] == '{';
}

EXPORT uint8_t BJN_SendAudioDeviceStats(FiberHandle *h, AudioDeviceStatsInterop stats)
{
    HANDLE_OR(h, 0);
    h->lastAudioStats = stats;
    return 1;
}
