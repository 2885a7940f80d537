/*
 * Three relay commands; default(RelayCommand) is On, since On is zero.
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
