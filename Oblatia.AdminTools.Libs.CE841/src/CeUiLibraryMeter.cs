/*
 * Wraps the CE841 meter in the shared CCO-based meter class, handing it this assembly, the
 * library's shared localizer and the runtime. It resolves a CCO device type to a device version by
 * its symbol.
 */
using Oblatia.AdminTools.Libs.CE841.Common;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Linq;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CE841;

// CE841 CCO-based device
internal sealed class CeUiLibraryMeter : CeUiLibraryMeterCco
{
    public CeUiLibraryMeter(DeviceVersion version, Runtime runtime)
        : base(Assembly.GetExecutingAssembly(), version, Main.StringLocalizer, runtime)
    {
    }

    protected override DeviceVersion GetCcoDeviceVersion(string deviceType)
    {
        // The match is on exact symbol equality; when no version carries that symbol,
        // FirstOrDefault returns null.
        return Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == deviceType);
    }
}
