/*
 * Builds its own view in code: an ItemsControl whose item template is a TextBlock showing each
 * item's Reaction and Count. The properties pass through to a private view model. The border, clip
 * and shadow setters also reapply those settings to the control itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Effects;
using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.ViewModels;

namespace SeldaNix.AppUI.Controls
{
    /// <summary>
    /// Shows the live reactions of a meeting: each kind of reaction with how many were sent. The
    /// reaction animations are not rendered; this plain view lists them.
    /// </summary>
    public class LiveReactionPanel : UserControl
    {
        private readonly LiveReactionPanelViewModel viewModel = new LiveReactionPanelViewModel();

        public LiveReactionPanel()
        {
            // The bindings below name only paths, so they resolve against this view model.
            DataContext = viewModel;

            var text = new FrameworkElementFactory(typeof(TextBlock));
            // Formats each item as reaction then count; an item whose Reaction text is Clap with
            // Count 3 shows "Clap x3".
            var reactionText = new MultiBinding { StringFormat = "{0} x{1}" };
            reactionText.Bindings.Add(new Binding(nameof(LiveReactionItem.Reaction)));
            reactionText.Bindings.Add(new Binding(nameof(LiveReactionItem.Count)));
            text.SetBinding(TextBlock.TextProperty, reactionText);

            var items = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = text } };
            items.SetBinding(ItemsControl.ItemsSourceProperty, nameof(LiveReactionPanelViewModel.Reactions));
            Content = items;
            // Applies the view model's starting values before any property setter runs.
            ApplySettings();
        }

        public LiveReactionCollection Reactions
        {
            get => viewModel.Reactions;
            // The collection is handed to SetOrUpdateReactions, which decides how it becomes the
            // view model's Reactions.
            set => viewModel.SetOrUpdateReactions(value);
        }

        public bool ShowBorder
        {
            get => viewModel.ShowBorder;
            set { viewModel.ShowBorder = value; ApplySettings(); }
        }

        public bool ShowPlaceholder
        {
            get => viewModel.ShowPlaceholder;
            // Unlike the other flags, this one does not call ApplySettings, since it changes
            // nothing on the control itself.
            set => viewModel.ShowPlaceholder = value;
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

        public void ClearReactions()
        {
            viewModel.ClearReactions();
        }

        private void ApplySettings()
        {
            BorderThickness = new Thickness(viewModel.ShowBorder ? 1 : 0);
            ClipToBounds = viewModel.ClipAnimationsToBounds;
            // Each call with the flag on creates a fresh DropShadowEffect.
            Effect = viewModel.ShowDropShadowEffect ? new DropShadowEffect() : null;
        }
    }
}
