/*
 * Lists relay commands: switch on, switch off, or no command.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Common;

public enum RelayCommand
{
    On = 0,
    Off = 1,
    None = 2,
}
