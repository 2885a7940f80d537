/*
 * Adapts the shared IEC meter base to CE100, passing it this assembly, the library's string
 * localizer and the runtime.
 */
using System;
using System.Linq;

using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CE100.Common;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CE100;

internal sealed class CeUiLibraryMeter : CeUiLibraryMeterIec
{
    public CeUiLibraryMeter(
        DeviceVersion version,
        global::Oblatia.Hes.Exchanger.Core.Abstractions.Runtime runtime) : base(Assembly.GetExecutingAssembly(), version, Main.StringLocalizer, runtime)
    {
    }

    protected override DeviceVersion GetIecDeviceVersion(string deviceType)
    {
        // Needs an exact symbol match, and yields null when no listed version carries that symbol.
        return Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == deviceType);
    }
}
