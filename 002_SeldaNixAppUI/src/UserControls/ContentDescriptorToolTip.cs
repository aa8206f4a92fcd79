using System.Windows.Controls;

namespace SeldaNix.AppUI.UserControls
{
  /// <summary>
  /// Interaction logic for ContentDescriptorToolTip.xaml
  /// </summary>
  public partial class ContentDescriptorToolTip : UserControl
  {
    /// <summary>
    /// Initializes the <see cref="ContentDescriptorToolTip"/>.
    /// </summary>
    public ContentDescriptorToolTip()
    {
      // Loads ContentDescriptorToolTip.xaml; this control holds no code of its own.
      InitializeComponent();
    }
  }
}
