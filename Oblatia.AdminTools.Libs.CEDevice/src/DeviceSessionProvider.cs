/*
 * Holds the session most recently set by the device's session calls, and returns null until one is
 * set.
 */
namespace Oblatia.AdminTools.Libs.CEDevice
{
	using Oblatia.AdminTools.DataModel.Common.UILib;

	public class DeviceSessionProvider : IDeviceSessionProvider
	{
		private IDeviceSession? _session;

		public IDeviceSession? GetCurrentSession()
		{
			return _session;
		}

		public void SetCurrentSession(IDeviceSession session)
		{
			_session = session;
		}
	}
}
