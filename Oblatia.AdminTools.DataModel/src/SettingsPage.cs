/*
 * Extends Page with a caption, which defaults to empty, and a SuspendFormUpdate flag.
 */
using Oblatia.AdminTools.DataModel.AbstractUI;

namespace Oblatia.AdminTools.DataModel;

public class SettingsPage: Page
{
    public bool SuspendFormUpdate { get; set; }
    public string Caption { get; set; } = "";
}
