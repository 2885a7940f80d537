/*
 * The two extension points: CommunicationModule and Service.
 */
namespace Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

public enum DevicesLibExtensionPoint
{
    CommunicationModule,
    Service
}
