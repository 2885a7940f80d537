/*
 * Three values, numbered 0 to 2 in declaration order.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
    public enum IdicationParameterValuesType
    {
        ProhibitedAllow,
        ByListByGroup,
        Language,
    }
}
