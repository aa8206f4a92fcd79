/*
 * Decodes the whole source into frames and shows the first at once. For two or more frames, it
 * animates the Image's Source through all of them at a fixed 100 ms each, repeating forever. Any
 * decode or URI error is swallowed and reported to script as an image-failed event for the view's
 * tag.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;

namespace SeldaNix.ReactNative.UIComponents
{
    /// <summary>
    /// Shows an animated GIF: every frame of the source in turn, forever. A source that cannot be
    /// read raises <see cref="ImageFailedEvent"/>.
    /// </summary>
    public sealed class ReactWinGifViewManager : SimpleViewManager<Image>
    {
        /// <summary>
        /// How long each frame is shown.
        /// </summary>
        private static readonly TimeSpan FrameDuration = TimeSpan.FromMilliseconds(100);

        /// <inheritdoc/>
        public override string Name => "ReactWinGif";

        /// <inheritdoc/>
        protected override Image CreateViewInstance(ThemedReactContext reactContext)
        {
            return new Image();
        }

        /// <summary>
        /// Sets the GIF source (a file path or URI).
        /// </summary>
        [ReactProp("src")]
        public void SetSource(Image view, string source)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            // The running animation must go first: while one is active it overrides the local
            // Source value, so the old GIF would keep playing after a new or empty source is set.
            view.BeginAnimation(Image.SourceProperty, null);
            view.Source = null;
            if (string.IsNullOrEmpty(source))
            {
                return;
            }

            try
            {
                // OnLoad reads all frames into memory now, so a bad path or file fails inside this
                // try.
                var decoder = BitmapDecoder.Create(new Uri(source, UriKind.RelativeOrAbsolute), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                view.Source = decoder.Frames[0];
                if (decoder.Frames.Count < 2)
                {
                    return;
                }

                // For 5 frames the cycle is 500 ms, with key frames at 0, 100, 200, 300 and 400
                // ms, each held until the next.
                var animation = new ObjectAnimationUsingKeyFrames
                {
                    Duration = TimeSpan.FromTicks(FrameDuration.Ticks * decoder.Frames.Count),
                    RepeatBehavior = RepeatBehavior.Forever,
                };
                for (var i = 0; i < decoder.Frames.Count; i++)
                {
                    animation.KeyFrames.Add(new DiscreteObjectKeyFrame(decoder.Frames[i], KeyTime.FromTimeSpan(TimeSpan.FromTicks(FrameDuration.Ticks * i))));
                }
                view.BeginAnimation(Image.SourceProperty, animation);
            }
            catch (Exception)
            {
                if (view.HasTag())
                {
                    view.GetReactContext().GetNativeModule<UIManagerModule>().EventDispatcher.DispatchEvent(new ImageFailedEvent(view.GetTag()));
                }
            }
        }
    }
}
