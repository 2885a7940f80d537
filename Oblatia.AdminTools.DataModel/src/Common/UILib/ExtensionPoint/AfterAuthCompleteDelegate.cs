/*
 * An asynchronous hook that receives a device and its data reader, and can be cancelled through
 * the token.
 */
namespace Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

public delegate Task AfterAuthCompleteDelegate(
    AtNetDevice libraryDevice,
    IDeviceDataReader deviceDataReader,
    CancellationToken cancellationToken);
