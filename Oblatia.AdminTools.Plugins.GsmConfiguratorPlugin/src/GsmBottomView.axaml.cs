/*
 * Code-behind for an Avalonia user control whose constructor only loads the control's XAML markup
 * through InitializeComponent.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
	public partial class GsmBottomView : UserControl
	{
		public GsmBottomView()
		{
			InitializeComponent(); 
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
		}
	}
}
