/*
 * Abstraction that returns the device session currently in use.
 */
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CEDevice;

public interface IDeviceSessionProvider
{
    IDeviceSession GetCurrentSession();
}
