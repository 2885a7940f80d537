/*
 * Avalonia user control whose layout comes from its paired markup.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

using Avalonia.Controls;

public partial class GsmDiagnosticView : UserControl
{
    public GsmDiagnosticView()
    {
        // Builds the markup-defined children before any are used.
        InitializeComponent();
    }
}
