// Stand-in for the whiteboarding subsystem: what a drawing session draws on.
namespace SeldaNix.Whiteboarding
{
    /// <summary>
    /// What a drawing session draws on: a blank whiteboard or an annotation over shared content.
    /// </summary>
    public enum DrawingMode
    {
        Whiteboarding,
        Annotation
    }
}
