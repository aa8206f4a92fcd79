/*
 * A WPF content control that exposes two string dependency properties, a name text and an external
 * tag, both empty by default, and takes its look from a default style keyed to its own type.
 */
namespace SeldaNix.MediaClient.WPF.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Participant name control for showing name and external tag
    /// </summary>
    public class ParticipantName : ContentControl
    {
        /// <summary>
        /// Label dependency object.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                "Text",
                typeof(string),
                typeof(ParticipantName),
                new FrameworkPropertyMetadata(
                    string.Empty,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure |
                    FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Registered like TextProperty; a change re-measures the parent and re-renders this
        /// control, since the tag's length can alter layout.
        /// </summary>
        public static readonly DependencyProperty ExternalTagProperty =
            DependencyProperty.Register(
                "ExternalTag",
                typeof(string),
                typeof(ParticipantName),
                new FrameworkPropertyMetadata(
                    string.Empty,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure |
                    FrameworkPropertyMetadataOptions.AffectsRender));

        static ParticipantName()
        {
            // Points the default style key at this type, so WPF looks up a theme style for
            // ParticipantName instead of ContentControl's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ParticipantName), new FrameworkPropertyMetadata(typeof(ParticipantName)));
        }

        public string Text
        {
            // Reads through the dependency property system, so values from bindings or styles are
            // returned rather than a field.
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string ExternalTag
        {
            get { return (string)GetValue(ExternalTagProperty); }
            set { SetValue(ExternalTagProperty, value); }
        }
    }
}
