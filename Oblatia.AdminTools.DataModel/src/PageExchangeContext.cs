/*
 * Bundles an action kind, a device session, an optional page and an optional progress callback
 * into one record, with read-only aliases for the first two.
 */
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;

namespace Oblatia.AdminTools.DataModel;

public record PageExchangeContext(DeviceActionType DeviceActionType, IDeviceSession Session, Page page = null, UpdateProgressDelegate updateProgress = null)
{
    /// <summary>
    /// DeviceActionType and Session under their older names.
    /// </summary>
    public DeviceActionType Action => DeviceActionType;

    /// <summary>
    /// Read on each access, so a with-expression that replaces Session also changes this alias.
    /// </summary>
    public IDeviceSession DeviceSession => Session;
}
