/*
 * Hex RGB color strings used to style the CE841 command buttons.
 */
namespace Oblatia.AdminTools.Libs.CE841.Common;

public class ColorConstants
{
    public const string WhiteColor = "#FFFFFF";
    public const string PrimaryBlueColor = "#0089CF";
}
