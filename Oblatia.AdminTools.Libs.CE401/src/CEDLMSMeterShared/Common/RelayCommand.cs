/*
 * Lists relay commands: on, off, or None.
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
