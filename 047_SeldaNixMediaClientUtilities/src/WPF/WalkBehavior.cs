namespace SeldaNix.MediaClient.Utilities
{
    /// <summary>
    /// Tells <see cref="VisualTreeUtilities.GetChildren{T}"/> whether to report an element and
    /// whether to walk into its children.
    /// </summary>
    public class WalkBehavior
    {
        public static WalkBehavior SkipElementAndChildren => new WalkBehavior { SkipElement = true, SkipChildren = true };

        public static WalkBehavior SkipElementHandleChildren => new WalkBehavior { SkipElement = true, SkipChildren = false };

        public static WalkBehavior HandleElementSkipChildren => new WalkBehavior { SkipElement = false, SkipChildren = true };

        public bool SkipElement { get; set; }

        public bool SkipChildren { get; set; }
    }
}
