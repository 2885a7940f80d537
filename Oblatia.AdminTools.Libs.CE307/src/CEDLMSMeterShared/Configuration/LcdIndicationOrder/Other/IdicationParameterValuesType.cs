/*
 * Three indication parameter value kinds, implicitly numbered 0 to 2 in declared order.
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
