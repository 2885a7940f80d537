/*
 * Avalonia user control whose layout and content come from its markup.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin ;

public partial class SimSwitchView : UserControl {
	
	#region Constructors
	
	public SimSwitchView() {
		// Loads the controls declared in markup, without which the view stays empty.
		this.InitializeComponent();
	}

	#endregion
	
	
}
