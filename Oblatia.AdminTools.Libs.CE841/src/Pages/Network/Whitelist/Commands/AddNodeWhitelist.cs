/*
 * Command for adding whitelist nodes, hidden from the command palette and run from the page's Add
 * button.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Whitelist.Commands
{
    public class AddNodeWhitelist : AtCommand
    {
        public AddNodeWhitelist() : base(nameof(AddNodeWhitelist))
        {
            ShowInCommandPalette = false;
        }
    }
}
