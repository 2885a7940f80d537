/*
 * Code-behind for an Avalonia user control whose constructor only loads its XAML-defined layout
 * through InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class StatusPanelView : UserControl
{
    
    public StatusPanelView()
    {
        InitializeComponent();
    }
    
}
