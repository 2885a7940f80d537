/*
 * Relay command choices with implicit values: On is 0, Off is 1 and None is 2.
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
