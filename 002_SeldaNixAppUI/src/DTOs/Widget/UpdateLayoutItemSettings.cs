/*
 * Two settable flags: diagnostics display and whether the participant is talking.
 */
namespace SeldaNix.AppUI.DTOs.Widget
{
    public class UpdateLayoutItemSettings
    {
        public bool ShowDiagnostics { get; set; }

        public bool IsParticipantTalking { get; set; }

    }
}
