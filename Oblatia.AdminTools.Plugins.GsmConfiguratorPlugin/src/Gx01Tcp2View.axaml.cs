/*
 * Avalonia user control whose constructor only loads its paired XAML layout.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

using global::Avalonia.Controls;

public partial class Gx01Tcp2View : UserControl
{
  public Gx01Tcp2View()
  {
    InitializeComponent();
  }
}
