/*
 * January is 0 and December is 11, one less than DateTime.Month; None is 12.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionTime;

enum Months
{
    January, 
    February,
    March,
    April,
    May,
    June,
    July,
    August,
    September,
    October,
    November,
    December,
    None
}
