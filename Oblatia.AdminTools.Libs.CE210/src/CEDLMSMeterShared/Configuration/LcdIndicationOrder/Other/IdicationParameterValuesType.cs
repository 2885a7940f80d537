/*
 * Lists the indication parameter value kinds: ProhibitedAllow, ByListByGroup and Language.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other;

public enum IdicationParameterValuesType
{
    ProhibitedAllow = 0,
    ByListByGroup = 1,
    Language = 2,
}
