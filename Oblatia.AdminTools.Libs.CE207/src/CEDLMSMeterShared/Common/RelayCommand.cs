/*
 * default(RelayCommand) is On, not None, because On has value 0.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common;

public enum RelayCommand
{
    On,
    Off,
    None,
}
