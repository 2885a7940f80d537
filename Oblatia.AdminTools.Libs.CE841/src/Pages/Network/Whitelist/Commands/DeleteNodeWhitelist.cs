/*
 * Command for removing whitelist nodes, hidden from the command palette and run from the page's
 * Delete button.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Whitelist.Commands
{
    public class DeleteNodeWhitelist : AtCommand
    {
        public DeleteNodeWhitelist() : base(nameof(DeleteNodeWhitelist))
        {
            ShowInCommandPalette = false;
        }
    }
}
