using System.Windows;

namespace SeldaNix.AppUI.AppState.WhiteboardSession.Annotations
{
    /// <summary>
    /// The borderless window that carries the annotation toolbar above the annotation window,
    /// which owns it and moves it along.
    /// </summary>
    public class AnnotationToolbarWindow : Window
    {
        public AnnotationToolbarWindow()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
        }
    }
}
