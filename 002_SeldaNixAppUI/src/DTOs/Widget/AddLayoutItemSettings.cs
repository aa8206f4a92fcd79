/*
 * Display flags for adding a layout item (border, info bar, diagnostics, talking, keep last frame)
 * plus a starting VideoFrame.
 */
namespace SeldaNix.AppUI.DTOs.Widget
{
    using SeldaNix.MediaClient.DTOs;

    public class AddLayoutItemSettings
    {
        public bool ShowBorder { get; set; }

        public bool ShowInfoBar { get; set; }

        public bool ShowDiagnostics { get; set; }

        public bool IsParticipantTalking { get; set; }

        public bool ShouldRetainLastFrame { get; set; }

        public VideoFrame InitialVideoFrame { get; set; }
    }
}
