/*
 * Names the three arrangements a video layout can switch between.
 */
namespace SeldaNix.MediaClient.WPF.DTOs {
    public enum LayoutMode {
        ConstantPresence,
        ContinuousPresence,
        Filmstrip
    }
}
