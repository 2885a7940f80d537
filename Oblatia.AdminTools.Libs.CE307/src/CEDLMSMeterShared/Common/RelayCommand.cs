/*
 * Relay commands On, Off and None, implicitly numbered 0, 1 and 2.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common
{
    public enum RelayCommand
    {
        On,
        Off,
        None,
    }
}
