using System.Globalization;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.BiSync.CeaProtocol;

namespace Oblatia.Hes.Exchanger.Drivers.BiSync;

/// <summary>
/// Creates a BiSync protocol from the device's protocol settings; a setting that is missing or empty
/// keeps its default.
/// </summary>
public class BiSyncProtocolFactory(Runtime runtime) : ProtocolFactory
{
    public override Protocol CreateProtocol(Dictionary<string, string> settings)
    {
        var result = new CE_A_Settings();
        if (settings.TryGetValue(BiSyncProtocolLibrary.UserName, out var user) && !string.IsNullOrEmpty(user))
            result.UserName = user;
        if (settings.TryGetValue(BiSyncProtocolLibrary.Password, out var password) && password != null)
            result.Password = password;
        if (settings.TryGetValue(BiSyncProtocolLibrary.SessionTimeout, out var timeout) && !string.IsNullOrEmpty(timeout))
            result.SessionTimeOut = TimeSpan.FromSeconds(int.Parse(timeout, CultureInfo.InvariantCulture));
        return new BiSyncProtocol(runtime, result);
    }
}
