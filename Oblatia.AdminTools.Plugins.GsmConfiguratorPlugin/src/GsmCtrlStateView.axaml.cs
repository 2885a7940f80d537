/*
 * Code-behind for an Avalonia user control whose layout comes from markup.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

using Avalonia.Controls;

public partial class GsmCtrlStateView : UserControl
{
  public GsmCtrlStateView()
  {
    // Builds the controls from the paired AXAML, so named controls exist afterwards.
    InitializeComponent();
  }
}
