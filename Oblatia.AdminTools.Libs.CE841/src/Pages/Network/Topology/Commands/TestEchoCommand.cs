using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Topology.Commands;

/// <summary>
/// Команда теста эхо
/// </summary>
public class TestEchoCommand : AtCommand
{
	/// <summary>
	/// Конструктор
	/// </summary>
	public TestEchoCommand() : base("TestEchoCommand")
	{
		// This is hidden from the command palette, the same as the nested TestEchoCommand inside
		// the topology page.
		ShowInCommandPalette = false;
	}
}
