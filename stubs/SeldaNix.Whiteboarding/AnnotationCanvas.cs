// Stand-in for the whiteboarding subsystem's annotation canvas: WPF's ink canvas, on which the
// user really draws, with the members the App UI's annotation window uses.
using System.Windows.Controls;
using SeldaNix.Whiteboarding.Toolbar;

namespace SeldaNix.Whiteboarding
{
    /// <summary>
    /// The surface annotations are drawn on.
    /// </summary>
    public class AnnotationCanvas : InkCanvas
    {
        /// <summary>
        /// Gets or sets the toolbar that goes with this canvas.
        /// </summary>
        public AnnotationToolbar Toolbar { get; set; }

        /// <summary>
        /// Gets or sets the text a new text item shows until something is typed (this stand-in
        /// has ink only, no text items).
        /// </summary>
        public string PlaceholderText { get; set; }

        /// <summary>
        /// Removes everything drawn.
        /// </summary>
        public void Clear()
        {
            Strokes.Clear();
        }
    }
}
