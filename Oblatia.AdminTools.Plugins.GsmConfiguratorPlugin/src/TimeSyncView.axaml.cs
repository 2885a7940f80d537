/*
 * Avalonia user control whose content is defined in paired XAML.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class TimeSyncView : UserControl
{
	public TimeSyncView()
	{
		// Passing true makes this call load that XAML.
		this.InitializeComponent(true);
	}
}
