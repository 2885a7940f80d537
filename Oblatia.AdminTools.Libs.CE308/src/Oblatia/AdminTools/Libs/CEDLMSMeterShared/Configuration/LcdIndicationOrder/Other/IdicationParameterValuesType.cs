/*
 * Names three kinds of indication parameter values: prohibited/allow, by list/by group, and
 * language.
 */
using Oblatia.AdminTools.Shared.Localization.Interfaces;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.Other
{
    public enum IdicationParameterValuesType
    {

        ProhibitedAllow,

        ByListByGroup,

        Language,

    }

}
