using System.Windows.Input;
using System.Windows.Media;

namespace SeldaNix.AppUI.DTOs.Collaboration
{
    /// <summary>
    /// One element of the information bar's tool bar (an anchor or an action button): its text,
    /// icon, command and colours. A colour left null falls back to the system colour, and a hover
    /// colour to the plain one.
    /// </summary>
    public class ToolBarElementSettings
    {
        public string Name { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Key of the icon in the control's Icons.xaml dictionary; null shows no icon.
        /// </summary>
        public string IconName { get; set; }

        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// Run when the element is clicked; without one the element is disabled.
        /// </summary>
        public ICommand Command { get; set; }

        public Brush Background { get; set; }

        public Brush BorderColor { get; set; }

        public Brush TextColor { get; set; }

        public Brush HoverBackground { get; set; }

        public Brush HoverBorderColor { get; set; }

        public Brush HoverTextColor { get; set; }
    }
}
