/*
 * Names three kinds of value sets for indication parameters.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
	public enum IdicationParameterValuesType
	{
		ProhibitedAllow,
		ByListByGroup,
		Language
	}
}
