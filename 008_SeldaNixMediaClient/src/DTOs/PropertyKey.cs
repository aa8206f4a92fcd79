namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// These values serialize as numbers, and 1 is reserved; keep existing numbers unchanged.
    /// </summary>
    public enum PropertyKey
    {
        None = 0,
        Reserved = 1,
        VideoCaptureSetResolution = 2 ,// video frame capture resolution setting. e.g. "640x480" or "320x240"
        EnableVideoDebugging = 3, // hook into video device to get video debug, i.e. frame and/or jpg buffer
        EnableVideoRendering = 4, // send & render video in legacy codebase
        EnableVideoPresenting = 5, // draw video via native view in native codebase
    }
}
