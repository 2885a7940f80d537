using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// updateProgress defaults to null, so check it before invoking.
/// </summary>
public record PageExchangeContext(DeviceActionType DeviceActionType, IDeviceSession Session, Page page, UpdateProgressDelegate updateProgress = null);
