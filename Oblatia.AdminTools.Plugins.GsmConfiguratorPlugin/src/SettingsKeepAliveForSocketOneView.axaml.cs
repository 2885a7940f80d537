using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

/// <summary>
/// Keep-alive settings view for socket one.
/// </summary> 
public partial class SettingsKeepAliveForSocketOneView : UserControl
{
    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsKeepAliveForSocketOneView"/> class.
    /// </summary>
    public SettingsKeepAliveForSocketOneView()
    {
        // Loads the paired axaml, whose ReflectionBindings resolve member names against the
        // DataContext only at runtime.
        this.InitializeComponent();
    }
    #endregion
}
