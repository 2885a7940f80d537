/*
 * Indication parameter value kinds with explicit values 0 to 2, so reordering the members keeps
 * their stored numbers.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
    public enum IdicationParameterValuesType
    {
        ProhibitedAllow = 0,
        ByListByGroup = 1,
        Language = 2,
    }
    
}
