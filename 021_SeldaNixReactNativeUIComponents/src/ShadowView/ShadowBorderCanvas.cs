using System.Windows.Media.Effects;
using ReactNative.UIManager;

namespace SeldaNix.ReactNative.UIComponents.ShadowView
{
    /// <summary>
    /// A bordered canvas whose border casts a shadow, so children keep their own rendering.
    /// </summary>
    public class ShadowBorderCanvas : BorderedCanvas
    {
        /// <summary>
        /// Gets or sets the effect of the border that draws the shadow.
        /// </summary>
        public Effect ShadowBorderEffect
        {
            get => Border.Effect;
            set => Border.Effect = value;
        }
    }
}
