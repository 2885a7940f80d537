/*
 * Avalonia user control with a bindable, styleable string header property that defaults to empty.
 */
using Avalonia;
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class BackupWorkingModeView : UserControl
{
	public static readonly StyledProperty<string> ParamHeaderProperty =
		AvaloniaProperty.Register<BackupWorkingModeView, string>(nameof(ParamHeader), string.Empty);

	public string ParamHeader
	{
		get => GetValue(ParamHeaderProperty);
		set => SetValue(ParamHeaderProperty, value);
	}

	public BackupWorkingModeView()
	{
		// Loads the paired XAML markup so the control's visual content exists.
		InitializeComponent();
	}
}
