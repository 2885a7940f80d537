/*
 * Relay command values; default numbering makes On 0, Off 1 and None 2.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common
{
    public enum RelayCommand
    {
        On,
        Off,
        None
    }
}
