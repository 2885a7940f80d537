/*
 * Fixed text labels for CE841 device variants; each value joins the model name with a medium in
 * parentheses.
 */
namespace Oblatia.AdminTools.Libs.CE841.Common;

public static class CcoDeviceTypes
{
    public const string NPLC_G3_Unknown = "CE841 (G3-PLC+RF)";
    public const string HPLC_Unknown = "CE841 (HPLC)";
    public const string HPLC_HRF_Unknown = "CE841 (HPLC+HRF)";
    public const string RF_Unknown = "CE841 (RF)";

    /// <summary>
    /// These repeat the HPLC strings above with a V2 or V3 suffix appended.
    /// </summary>
    public const string HPLC_EastSoft = "CE841 (HPLC) V2";
    public const string HPLC_HRF_EastSoft = "CE841 (HPLC+HRF) V2";
    public const string HPLC_Vango = "CE841 (HPLC) V3";
    public const string HPLC_HRF_Vango = "CE841 (HPLC+HRF) V3";
}
