using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SeldaNix.AppUI.UserControls
{
  /// <summary>
  /// Interaction logic for HintIcon.xaml
  /// </summary>
  public partial class HintIcon : UserControl
  {
    /// <summary>
    /// C# runs static initializers in textual order, so these defaults must stay declared above the
    /// Register calls that read them. If they moved below, they would still be null when each
    /// PropertyMetadata is built, and every brush property would default to null.
    /// </summary>
    private static readonly Brush DefaultActiveBackgroundBrush = SystemColors.ActiveCaptionBrush;
    /// <summary>
    /// Each system brush is read once, when the type is first initialized. Every HintIcon then
    /// shares those same brush objects as its unset defaults.
    /// </summary>
    private static readonly Brush DefaultActiveForegroundBrush = SystemColors.ActiveCaptionTextBrush;
    private static readonly Brush DefaultActiveBorderBrush = SystemColors.ActiveBorderBrush;

    /// <summary>
    /// The inactive set uses the InactiveCaption/InactiveBorder family. The active set above uses
    /// the ActiveCaption/ActiveBorder family.
    /// </summary>
    private static readonly Brush DefaultInactiveBackgroundBrush = SystemColors.InactiveCaptionBrush;
    private static readonly Brush DefaultInactiveForegroundBrush = SystemColors.InactiveCaptionTextBrush;
    private static readonly Brush DefaultInactiveBorderBrush = SystemColors.InactiveBorderBrush;

    /// <summary>
    /// Is this control animated?
    /// </summary>
    public bool AnimationEnabled
    {
      // The cast relies on the property being registered as bool. Bindings, styles and XAML call
      // GetValue/SetValue directly and skip this wrapper, so any logic added to the getter or
      // setter would not run for them.
      get { return (bool)GetValue(AnimationEnabledProperty); }
      set { SetValue(AnimationEnabledProperty, value); }
    }
    /// <summary>
    /// The registered name must stay identical to the CLR property name, or XAML and bindings will
    /// not resolve it.
    /// </summary>
    public static readonly DependencyProperty AnimationEnabledProperty =
      DependencyProperty.Register("AnimationEnabled",
      typeof(bool), typeof(HintIcon), new PropertyMetadata(true));

    /// <summary>
    /// Is this hint icon currently animating highlighting it self?
    /// </summary>
    public bool IsActive
    {
      get { return (bool)GetValue(IsActiveProperty); }
      set { SetValue(IsActiveProperty, value); }
    }
    /// <summary>
    /// Both this flag and AnimationEnabled default to true. A new icon therefore reports itself as
    /// active and animation-enabled unless a caller sets either one false.
    /// </summary>
    public static readonly DependencyProperty IsActiveProperty =
      DependencyProperty.Register("IsActive",
      typeof(bool), typeof(HintIcon), new PropertyMetadata(true));

    /// <summary>
    /// Character or string to show as the icon symbol
    /// </summary>
    public string HintText
    {
      get { return (string)GetValue(HintTextProperty); }
      set { SetValue(HintTextProperty, value); }
    }
    /// <summary>
    /// The default "?" supplies the question-mark symbol. Because the type is string, a longer text
    /// is accepted as well.
    /// </summary>
    public static readonly DependencyProperty HintTextProperty =
      DependencyProperty.Register("HintText",
      typeof(string), typeof(HintIcon), new PropertyMetadata("?"));

    /// <summary>
    /// The brush to use to render the pulsing behaviour.
    /// </summary>
    public Brush PulsingBrush
    {
      // PulsingBrush has no default of its own. It reuses DefaultActiveBorderBrush, the same
      // object ActiveBorderBrush defaults to, so the pulse and the active border match until one
      // of them is set.
      get { return (Brush)GetValue(PulsingBrushProperty); }
      set { SetValue(PulsingBrushProperty, value); }
    }

    // Using a DependencyProperty as the DependencyProperty for the PulsingBrush
    public static readonly DependencyProperty PulsingBrushProperty =
     DependencyProperty.Register("PulsingBrush",
     typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultActiveBorderBrush));

    /// <summary>
    /// The brush that should be used to colour the background of the highlight button when active.
    /// </summary>
    public Brush ActiveBackground
    {
      get { return (Brush)GetValue(ActiveBackgroundProperty); }
      set { SetValue(ActiveBackgroundProperty, value); }
    }
    public static readonly DependencyProperty ActiveBackgroundProperty =
     DependencyProperty.Register("ActiveBackground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultActiveBackgroundBrush));

    /// <summary>
    /// The brush that should be used to colour the text of the highlight button when active.
    /// </summary>
    public Brush ActiveForeground
    {
      get { return (Brush)GetValue(ActiveForegroundProperty); }
      set { SetValue(ActiveForegroundProperty, value); }
    }
    public static readonly DependencyProperty ActiveForegroundProperty =
     DependencyProperty.Register("ActiveForeground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultActiveForegroundBrush));

    /// <summary>
    /// The brush that should be used to colour the border of the highlight button when active.
    /// </summary>
    public Brush ActiveBorderBrush
    {
      get { return (Brush)GetValue(ActiveBorderBrushProperty); }
      set { SetValue(ActiveBorderBrushProperty, value); }
    }
    public static readonly DependencyProperty ActiveBorderBrushProperty =
     DependencyProperty.Register("ActiveBorderBrush", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultActiveBorderBrush));

    /// <summary>
    /// The brush to use to colour the background of the highlight button when active and the mouse is hovering over it.
    /// </summary>
    public Brush ActiveHoverBackground
    {
      get { return (Brush)GetValue(ActiveHoverBackgroundProperty); }
      set { SetValue(ActiveHoverBackgroundProperty, value); }
    }
    /// <summary>
    /// Each hover default is the same brush object as its normal-state default. Hovering therefore
    /// shows no change until an ActiveHover* brush is assigned.
    /// </summary>
    public static readonly DependencyProperty ActiveHoverBackgroundProperty =
     DependencyProperty.Register("ActiveHoverBackground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultActiveBackgroundBrush));

    /// <summary>
    /// The brush to use to colour the text of the highlight button when active and the mouse is hovering over it.
    /// </summary>
    public Brush ActiveHoverForeground
    {
      get { return (Brush)GetValue(ActiveHoverForegroundProperty); }
      set { SetValue(ActiveHoverForegroundProperty, value); }
    }
    public static readonly DependencyProperty ActiveHoverForegroundProperty =
     DependencyProperty.Register("ActiveHoverForeground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultActiveForegroundBrush));

    /// <summary>
    /// The brush to use to colour the border of the highlight button when active and the mouse is hovering over it.
    /// </summary>
    public Brush ActiveHoverBorderBrush
    {
      get { return (Brush)GetValue(ActiveHoverBorderBrushProperty); }
      set { SetValue(ActiveHoverBorderBrushProperty, value); }
    }
    public static readonly DependencyProperty ActiveHoverBorderBrushProperty =
     DependencyProperty.Register("ActiveHoverBorderBrush", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultActiveBorderBrush));

    /// <summary>
    /// The brush to use to colour the background of the highlight button when active and the mouse is actively pressing it.
    /// </summary>
    public Brush ActivePressedBackground
    {
      get { return (Brush)GetValue(ActivePressedBackgroundProperty); }
      set { SetValue(ActivePressedBackgroundProperty, value); }
    }
    /// <summary>
    /// The pressed defaults also repeat the normal-state brushes. Unless ActivePressed* values are
    /// set, pressing looks the same as hovering and as no interaction.
    /// </summary>
    public static readonly DependencyProperty ActivePressedBackgroundProperty =
     DependencyProperty.Register("ActivePressedBackground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultActiveBackgroundBrush));

    /// <summary>
    /// The brush to use to colour the text of the highlight button when active and the mouse is actively pressing it.
    /// </summary>
    public Brush ActivePressedForeground
    {
      get { return (Brush)GetValue(ActivePressedForegroundProperty); }
      set { SetValue(ActivePressedForegroundProperty, value); }
    }
    public static readonly DependencyProperty ActivePressedForegroundProperty =
     DependencyProperty.Register("ActivePressedForeground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultActiveForegroundBrush));

    /// <summary>
    /// The brush to use to colour the border of the highlight button when active and the mouse is actively pressing it.
    /// </summary>
    public Brush ActivePressedBorderBrush
    {
      get { return (Brush)GetValue(ActivePressedBorderBrushProperty); }
      set { SetValue(ActivePressedBorderBrushProperty, value); }
    }
    public static readonly DependencyProperty ActivePressedBorderBrushProperty =
     DependencyProperty.Register("ActivePressedBorderBrush", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultActiveBorderBrush));

    /// <summary>
    /// The brush to use to colour the background of the highlight button when inactive.
    /// </summary>
    public Brush InactiveBackground
    {
      get { return (Brush)GetValue(InactiveBackgroundProperty); }
      set { SetValue(InactiveBackgroundProperty, value); }
    }
    /// <summary>
    /// Normal, hover and pressed all default to the same inactive brushes. With nothing assigned,
    /// those three states cannot be told apart.
    /// </summary>
    public static readonly DependencyProperty InactiveBackgroundProperty =
     DependencyProperty.Register("InactiveBackground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultInactiveBackgroundBrush));

    /// <summary>
    /// The brush to use to colour the text of the highlight button when inactive.
    /// </summary>
    public Brush InactiveForeground
    {
      get { return (Brush)GetValue(InactiveForegroundProperty); }
      set { SetValue(InactiveForegroundProperty, value); }
    }
    public static readonly DependencyProperty InactiveForegroundProperty =
     DependencyProperty.Register("InactiveForeground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultInactiveForegroundBrush));

    /// <summary>
    /// The brush to use to colour the border of the highlight button when inactive.
    /// </summary>
    public Brush InactiveBorderBrush
    {
      get { return (Brush)GetValue(InactiveBorderBrushProperty); }
      set { SetValue(InactiveBorderBrushProperty, value); }
    }
    public static readonly DependencyProperty InactiveBorderBrushProperty =
     DependencyProperty.Register("InactiveBorderBrush", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultInactiveBorderBrush));

    /// <summary>
    /// The brush to use to colour the background of the highlight button when inactive and the mouse is hovering over it.
    /// </summary>
    public Brush InactiveHoverBackground
    {
      get { return (Brush)GetValue(InactiveHoverBackgroundProperty); }
      set { SetValue(InactiveHoverBackgroundProperty, value); }
    }
    /// <summary>
    /// Like the active hover defaults, these only differ from the plain inactive look once a value
    /// is assigned.
    /// </summary>
    public static readonly DependencyProperty InactiveHoverBackgroundProperty =
     DependencyProperty.Register("InactiveHoverBackground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultInactiveBackgroundBrush));

    /// <summary>
    /// The brush to use to colour the text of the highlight button when inactive and the mouse is hovering over it.
    /// </summary>
    public Brush InactiveHoverForeground
    {
      get { return (Brush)GetValue(InactiveHoverForegroundProperty); }
      set { SetValue(InactiveHoverForegroundProperty, value); }
    }
    public static readonly DependencyProperty InactiveHoverForegroundProperty =
     DependencyProperty.Register("InactiveHoverForeground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultInactiveForegroundBrush));

    /// <summary>
    /// The brush to use to colour the border of the highlight button when inactive and the mouse is hovering over it.
    /// </summary>
    public Brush InactiveHoverBorderBrush
    {
      get { return (Brush)GetValue(InactiveHoverBorderBrushProperty); }
      set { SetValue(InactiveHoverBorderBrushProperty, value); }
    }
    public static readonly DependencyProperty InactiveHoverBorderBrushProperty =
     DependencyProperty.Register("InactiveHoverBorderBrush", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultInactiveBorderBrush));

    /// <summary>
    /// The brush to use to colour the background of the highlight button when inactive and the mouse is actively pressing it.
    /// </summary>
    public Brush InactivePressedBackground
    {
      get { return (Brush)GetValue(InactivePressedBackgroundProperty); }
      set { SetValue(InactivePressedBackgroundProperty, value); }
    }
    /// <summary>
    /// A pressed look in the inactive state needs InactivePressed* brushes set explicitly. The
    /// defaults match the normal inactive state.
    /// </summary>
    public static readonly DependencyProperty InactivePressedBackgroundProperty =
     DependencyProperty.Register("InactivePressedBackground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultInactiveBackgroundBrush));

    /// <summary>
    /// The brush to use to colour the text of the highlight button when inactive and the mouse is actively pressing it.
    /// </summary>
    public Brush InactivePressedForeground
    {
      get { return (Brush)GetValue(InactivePressedForegroundProperty); }
      set { SetValue(InactivePressedForegroundProperty, value); }
    }
    public static readonly DependencyProperty InactivePressedForegroundProperty =
     DependencyProperty.Register("InactivePressedForeground", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultInactiveForegroundBrush));

    /// <summary>
    /// The brush to use to colour the border of the highlight button when inactive and the mouse is actively pressing it.
    /// </summary>
    public Brush InactivePressedBorderBrush
    {
      get { return (Brush)GetValue(InactivePressedBorderBrushProperty); }
      set { SetValue(InactivePressedBorderBrushProperty, value); }
    }
    public static readonly DependencyProperty InactivePressedBorderBrushProperty =
     DependencyProperty.Register("InactivePressedBorderBrush", typeof(Brush), typeof(HintIcon),
     new PropertyMetadata(DefaultInactiveBorderBrush));

    /// <summary>
    /// Initializes the <see cref="HintIcon"/>.
    /// </summary>
    public HintIcon()
    {
      // Loads HintIcon.xaml. Named elements from the XAML are only usable after this call.
      // Registered default values already apply before it runs.
      InitializeComponent();
    }

    /// <summary>
    /// Raised when the hint's popup closes.
    /// </summary>
    public event System.EventHandler OnPopupClosed;

    private void OnHintPopupClosed(object sender, System.EventArgs e)
    {
      OnPopupClosed?.Invoke(this, System.EventArgs.Empty);
    }
  }
}
