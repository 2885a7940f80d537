/*
 * Lists four connection kinds in declaration order, so their underlying values run from 0 to 3.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionTime
{
    enum ConnectionTypes
    {
        PublicClient,
        Reader,
        Configurator,
        Initiative
    }

}
