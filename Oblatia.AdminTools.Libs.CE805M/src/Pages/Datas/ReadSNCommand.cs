/*
 * Serial-number read command keyed USPD_READ_SERIAL_NUMBER, hidden from the command palette.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas;

public class ReadSNCommand : DataModel.AtCommand
{
    public ReadSNCommand() : base("USPD_READ_SERIAL_NUMBER")
    {
        ShowInCommandPalette = false;
    }
}
