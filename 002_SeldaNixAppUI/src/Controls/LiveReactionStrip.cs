/*
 * Shows a single reaction name in a TextBlock placed by one TranslateTransform. X comes straight
 * from StartX, and Y is always StartY plus TranslateY. For example, StartY 100 and TranslateY -30
 * give Y 70. The border, clip and shadow flags are kept in the view model and reapplied to the
 * control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Effects;
using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.ViewModels;

namespace SeldaNix.AppUI.Controls
{
    /// <summary>
    /// Shows one live reaction at the strip's start point, moved by its translation. The reaction
    /// animation is not rendered; this plain view names the reaction.
    /// </summary>
    public class LiveReactionStrip : UserControl
    {
        private readonly LiveReactionStripViewModel viewModel = new LiveReactionStripViewModel();
        /// <summary>
        /// One transform shared by the text and the position properties, so those setters move the
        /// text directly.
        /// </summary>
        private readonly TranslateTransform translation = new TranslateTransform();
        private int startY;
        private int translateY;

        public LiveReactionStrip()
        {
            DataContext = viewModel;
            // A RenderTransform moves only what is drawn, not the control's layout size.
            var text = new TextBlock { RenderTransform = translation };
            text.SetBinding(TextBlock.TextProperty, nameof(LiveReactionStripViewModel.Reaction));
            Content = text;
            ApplySettings();
        }

        public LiveReactionType Reaction
        {
            get => viewModel.Reaction;
            set => viewModel.SetOrUpdateReaction(value);
        }

        public bool ShowBorder
        {
            get => viewModel.ShowBorder;
            set { viewModel.ShowBorder = value; ApplySettings(); }
        }

        public bool ClipAnimationsToBounds
        {
            get => viewModel.ClipAnimationsToBounds;
            set { viewModel.ClipAnimationsToBounds = value; ApplySettings(); }
        }

        public bool ShowDropShadowEffect
        {
            get => viewModel.ShowDropShadowEffect;
            set { viewModel.ShowDropShadowEffect = value; ApplySettings(); }
        }

        public int StartX
        {
            // Reads back the double X and truncates it toward zero.
            get => (int)translation.X;
            set => translation.X = value;
        }

        public int StartY
        {
            get => startY;
            // Recomputing the sum here and in TranslateY gives the same Y whichever of the two is
            // set last.
            set { startY = value; translation.Y = startY + translateY; }
        }

        public int TranslateY
        {
            get => translateY;
            set { translateY = value; translation.Y = startY + translateY; }
        }

        /// <summary>
        /// The scale of the reaction image.
        /// </summary>
        public int ImageScalar { get; set; }

        public void ClearReaction()
        {
            viewModel.ClearReaction();
        }

        /// <summary>
        /// The same mapping as LiveReactionPanel: a border of 1 or 0, clipping, and a new shadow
        /// effect or none.
        /// </summary>
        private void ApplySettings()
        {
            BorderThickness = new Thickness(viewModel.ShowBorder ? 1 : 0);
            ClipToBounds = viewModel.ClipAnimationsToBounds;
            Effect = viewModel.ShowDropShadowEffect ? new DropShadowEffect() : null;
        }
    }
}
