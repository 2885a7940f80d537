/*
 * Four connection kinds with default values 0 to 3, PublicClient first.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionTime;

/// <summary>
/// Типы подключения
/// </summary>
enum ConnectionTypes
{
    PublicClient,
    Reader,
    Configurator,
    Initiative
};
