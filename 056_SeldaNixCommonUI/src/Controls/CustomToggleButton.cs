/*
 * Defines a toggle button whose brushes are split per visual state (normal, checked, unchecked,
 * indeterminate, hover, pressed, disabled), each stored as a dependency property so styles, markup
 * and bindings can set it. The normal and disabled brushes start from system colours, while the
 * other states are registered with a null default. When the control loads, each state brush that
 * is still null is filled from the matching normal brush, and pressed brushes are filled from
 * hover, so a caller only has to set the brushes that differ. The static constructor points the
 * control at a default style keyed by its own type.
 */
using System.Windows;
using System.Windows.Media;


using SeldaNix.Windows.Common;

namespace SeldaNix.Common.UI.Controls
{
	/// <summary>
	/// Implements a ToggleButton that exposes specific background and disabled brushes.
	/// </summary>
	public class CustomToggleButton : System.Windows.Controls.Primitives.ToggleButton
	{
		/// <summary>
		/// These fallbacks must stay above the registrations that read them: static field
		/// initialisers run in textual order, so moving them below would pass null to
		/// PropertyMetadata and leave the normal and disabled brushes without a default.
		/// </summary>
		private static Brush DefaultBackgroundBrush = SystemColors.ControlBrush;
		private static Brush DefaultForegroundBrush = SystemColors.ControlTextBrush;
		private static Brush DefaultBorderBrush = SystemColors.ControlTextBrush;
		private static Brush DefaultDisabledBackgroundBrush = SystemColors.ControlBrush;
		private static Brush DefaultDisabledForegroundBrush = SystemColors.GrayTextBrush;
		private static Brush DefaultDisabledBorderBrush = SystemColors.GrayTextBrush;

		/// <summary>
		/// Registered without metadata, so its default is a CornerRadius of zero on every corner.
		/// </summary>
		public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(CustomToggleButton));
		public static readonly DependencyProperty NormalBackgroundProperty = DependencyProperty.Register("NormalBackground", typeof(Brush), typeof(CustomToggleButton), new PropertyMetadata(DefaultBackgroundBrush));
		public static readonly DependencyProperty NormalForegroundProperty = DependencyProperty.Register("NormalForeground", typeof(Brush), typeof(CustomToggleButton), new PropertyMetadata(DefaultForegroundBrush));
		public static readonly DependencyProperty NormalBorderBrushProperty = DependencyProperty.Register("NormalBorderBrush", typeof(Brush), typeof(CustomToggleButton), new PropertyMetadata(DefaultBorderBrush));

		/// <summary>
		/// Passing null metadata leaves the default at null. SetDefaultColors treats null as unset
		/// and replaces it on load, so the checked, unchecked, indeterminate, hover and pressed
		/// brushes must keep a null default for the fallback to work.
		/// </summary>
		public static readonly DependencyProperty CheckedBackgroundProperty = DependencyProperty.Register("CheckedBackground", typeof(Brush), typeof(CustomToggleButton), null);
		public static readonly DependencyProperty CheckedForegroundProperty = DependencyProperty.Register("CheckedForeground", typeof(Brush), typeof(CustomToggleButton), null);
		public static readonly DependencyProperty CheckedBorderBrushProperty = DependencyProperty.Register("CheckedBorderBrush", typeof(Brush), typeof(CustomToggleButton), null);

		public static readonly DependencyProperty UncheckedBackgroundProperty = DependencyProperty.Register("UncheckedBackground", typeof(Brush), typeof(CustomToggleButton), null);
		public static readonly DependencyProperty UncheckedForegroundProperty = DependencyProperty.Register("UncheckedForeground", typeof(Brush), typeof(CustomToggleButton), null);
		public static readonly DependencyProperty UncheckedBorderBrushProperty = DependencyProperty.Register("UncheckedBorderBrush", typeof(Brush), typeof(CustomToggleButton), null);

		public static readonly DependencyProperty IndeterminateBackgroundProperty = DependencyProperty.Register("IndeterminateBackground", typeof(Brush), typeof(CustomToggleButton), null);
		public static readonly DependencyProperty IndeterminateForegroundProperty = DependencyProperty.Register("IndeterminateForeground", typeof(Brush), typeof(CustomToggleButton), null);
		public static readonly DependencyProperty IndeterminateBorderBrushProperty = DependencyProperty.Register("IndeterminateBorderBrush", typeof(Brush), typeof(CustomToggleButton), null);

		public static readonly DependencyProperty HoverBackgroundProperty = DependencyProperty.Register("HoverBackground", typeof(Brush), typeof(CustomToggleButton), null);
		public static readonly DependencyProperty HoverForegroundProperty = DependencyProperty.Register("HoverForeground", typeof(Brush), typeof(CustomToggleButton), null);
		public static readonly DependencyProperty HoverBorderBrushProperty = DependencyProperty.Register("HoverBorderBrush", typeof(Brush), typeof(CustomToggleButton), null);

		public static readonly DependencyProperty PressedBackgroundProperty = DependencyProperty.Register("PressedBackground", typeof(Brush), typeof(CustomToggleButton), null);
		public static readonly DependencyProperty PressedForegroundProperty = DependencyProperty.Register("PressedForeground", typeof(Brush), typeof(CustomToggleButton), null);
		public static readonly DependencyProperty PressedBorderBrushProperty = DependencyProperty.Register("PressedBorderBrush", typeof(Brush), typeof(CustomToggleButton), null);

		/// <summary>
		/// Disabled brushes get system defaults here and are never touched by SetDefaultColors, so
		/// they do not fall back to the normal brushes.
		/// </summary>
		public static readonly DependencyProperty DisabledBackgroundProperty = DependencyProperty.Register("DisabledBackground", typeof(Brush), typeof(CustomToggleButton), new PropertyMetadata(DefaultDisabledBackgroundBrush));
		public static readonly DependencyProperty DisabledForegroundProperty = DependencyProperty.Register("DisabledForeground", typeof(Brush), typeof(CustomToggleButton), new PropertyMetadata(DefaultDisabledForegroundBrush));
		public static readonly DependencyProperty DisabledBorderBrushProperty = DependencyProperty.Register("DisabledBorderBrush", typeof(Brush), typeof(CustomToggleButton), new PropertyMetadata(DefaultDisabledBorderBrush));

		static CustomToggleButton()
		{
			// Makes WPF look up the default style keyed by CustomToggleButton instead of reusing
			// the ToggleButton style.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomToggleButton),
					new FrameworkPropertyMetadata(typeof(CustomToggleButton)));
		}

		public CustomToggleButton()
		{
			// The fill-in runs on Loaded rather than here because values set as markup attributes
			// are assigned after the constructor returns; running it earlier would copy the
			// registered defaults instead of the caller's normal brushes.
			Loaded += CustomToggleButton_Loaded;
		}

		public CornerRadius CornerRadius
		{
			get
			{
				return (CornerRadius)GetValue(CornerRadiusProperty);
			}
			set
			{
				SetValue(CornerRadiusProperty, value);
			}
		}

		public Brush NormalBackground
		{
			get
			{
				return (Brush)GetValue(NormalBackgroundProperty);
			}
			set
			{
				SetValue(NormalBackgroundProperty, value);
			}
		}

		public Brush NormalForeground
		{
			get
			{
				return (Brush)GetValue(NormalForegroundProperty);
			}
			set
			{
				SetValue(NormalForegroundProperty, value);
			}
		}

		public Brush NormalBorderBrush
		{
			get
			{
				return (Brush)GetValue(NormalBorderBrushProperty);
			}
			set
			{
				SetValue(NormalBorderBrushProperty, value);
			}
		}

		/// <summary>
		/// Each brush wrapper only forwards to GetValue/SetValue on its dependency property. Keep
		/// it free of logic, since XAML and bindings set the dependency property directly and
		/// bypass the wrapper.
		/// </summary>
		public Brush CheckedBackground
		{
			get
			{
				return (Brush)GetValue(CheckedBackgroundProperty);
			}
			set
			{
				SetValue(CheckedBackgroundProperty, value);
			}
		}

		public Brush CheckedForeground
		{
			get
			{
				return (Brush)GetValue(CheckedForegroundProperty);
			}
			set
			{
				SetValue(CheckedForegroundProperty, value);
			}
		}

		public Brush CheckedBorderBrush
		{
			get
			{
				return (Brush)GetValue(CheckedBorderBrushProperty);
			}
			set
			{
				SetValue(CheckedBorderBrushProperty, value);
			}
		}

		public Brush UncheckedBackground
		{
			get
			{
				return (Brush)GetValue(UncheckedBackgroundProperty);
			}
			set
			{
				SetValue(UncheckedBackgroundProperty, value);
			}
		}

		public Brush UncheckedForeground
		{
			get
			{
				return (Brush)GetValue(UncheckedForegroundProperty);
			}
			set
			{
				SetValue(UncheckedForegroundProperty, value);
			}
		}

		public Brush UncheckedBorderBrush
		{
			get
			{
				return (Brush)GetValue(UncheckedBorderBrushProperty);
			}
			set
			{
				SetValue(UncheckedBorderBrushProperty, value);
			}
		}

		public Brush IndeterminateBackground
		{
			get
			{
				return (Brush)GetValue(IndeterminateBackgroundProperty);
			}
			set
			{
				SetValue(IndeterminateBackgroundProperty, value);
			}
		}

		public Brush IndeterminateForeground
		{
			get
			{
				return (Brush)GetValue(IndeterminateForegroundProperty);
			}
			set
			{
				SetValue(IndeterminateForegroundProperty, value);
			}
		}

		public Brush IndeterminateBorderBrush
		{
			get
			{
				return (Brush)GetValue(IndeterminateBorderBrushProperty);
			}
			set
			{
				SetValue(IndeterminateBorderBrushProperty, value);
			}
		}

		public Brush HoverBackground
		{
			get
			{
				return (Brush)GetValue(HoverBackgroundProperty);
			}
			set
			{
				SetValue(HoverBackgroundProperty, value);
			}
		}

		public Brush HoverForeground
		{
			get
			{
				return (Brush)GetValue(HoverForegroundProperty);
			}
			set
			{
				SetValue(HoverForegroundProperty, value);
			}
		}

		public Brush HoverBorderBrush
		{
			get
			{
				return (Brush)GetValue(HoverBorderBrushProperty);
			}
			set
			{
				SetValue(HoverBorderBrushProperty, value);
			}
		}

		public Brush PressedBackground
		{
			get
			{
				return (Brush)GetValue(PressedBackgroundProperty);
			}
			set
			{
				SetValue(PressedBackgroundProperty, value);
			}
		}

		public Brush PressedForeground
		{
			get
			{
				return (Brush)GetValue(PressedForegroundProperty);
			}
			set
			{
				SetValue(PressedForegroundProperty, value);
			}
		}

		public Brush PressedBorderBrush
		{
			get
			{
				return (Brush)GetValue(PressedBorderBrushProperty);
			}
			set
			{
				SetValue(PressedBorderBrushProperty, value);
			}
		}

		public Brush DisabledBackground
		{
			get
			{
				return (Brush)GetValue(DisabledBackgroundProperty);
			}
			set
			{
				SetValue(DisabledBackgroundProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets a separate color value for the foreground when the button is disabled.
		/// </summary>
		public Brush DisabledForeground
		{
			get
			{
				return (Brush)GetValue(DisabledForegroundProperty);
			}
			set
			{
				SetValue(DisabledForegroundProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets a separate color value for the border brush when the button is disabled.
		/// </summary>
		public Brush DisabledBorderBrush
		{
			get
			{
				return (Brush)GetValue(DisabledBorderBrushProperty);
			}
			set
			{
				SetValue(DisabledBorderBrushProperty, value);
			}
		}

		/// <summary>
		/// Loaded can be raised more than once, for example when the control re-enters a visual
		/// tree; a later pass only refills brushes that are null at that time.
		/// </summary>
		private void CustomToggleButton_Loaded(object sender, RoutedEventArgs e)
		{
			this.SetDefaultColors();
		}

		/// <summary>
		/// Assigns each unset state brush through its property setter, which stores a local value
		/// holding the same brush reference. Because of that, changing NormalBackground after load
		/// does not update CheckedBackground or the others. If a normal brush was itself set to
		/// null, the state brushes that depend on it stay null.
		/// </summary>
		private void SetDefaultColors()
		{
			// Each checked brush defaults to its normal counterpart. For example, a
			// CheckedForeground left null becomes NormalForeground, which is ControlTextBrush
			// unless the caller changed it.
			this.CheckedBackground = this.CheckedBackground ?? this.NormalBackground;
			this.CheckedForeground = this.CheckedForeground ?? this.NormalForeground;
			this.CheckedBorderBrush = this.CheckedBorderBrush ?? this.NormalBorderBrush;

			this.UncheckedBackground = this.UncheckedBackground ?? this.NormalBackground;
			this.UncheckedForeground = this.UncheckedForeground ?? this.NormalForeground;
			this.UncheckedBorderBrush = this.UncheckedBorderBrush ?? this.NormalBorderBrush;

			this.IndeterminateBackground = this.IndeterminateBackground ?? this.NormalBackground;
			this.IndeterminateForeground = this.IndeterminateForeground ?? this.NormalForeground;
			this.IndeterminateBorderBrush = this.IndeterminateBorderBrush ?? this.NormalBorderBrush;

			this.HoverBackground = this.HoverBackground ?? this.NormalBackground;
			this.HoverForeground = this.HoverForeground ?? this.NormalForeground;
			this.HoverBorderBrush = this.HoverBorderBrush ?? this.NormalBorderBrush;

			// Pressed falls back to hover, not to normal, and relies on the hover lines above
			// having run first. With nothing set, HoverBackground becomes NormalBackground
			// (ControlBrush), and PressedBackground then takes that same brush. Swapping the two
			// groups would leave the pressed brushes null whenever hover was unset.
			this.PressedBackground = this.PressedBackground ?? this.HoverBackground;
			this.PressedForeground = this.PressedForeground ?? this.HoverForeground;
			this.PressedBorderBrush = this.PressedBorderBrush ?? this.HoverBorderBrush;
		}
	}
}
