/*
 * Defines the echo-test command that VersionPage queues and maps to its ping routine; it is hidden
 * from the palette.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Version.Commands;
public class TestEchoCommand : AtCommand
{
    public TestEchoCommand() : base(nameof(TestEchoCommand))
    {
        ShowInCommandPalette = false;
    }
}
