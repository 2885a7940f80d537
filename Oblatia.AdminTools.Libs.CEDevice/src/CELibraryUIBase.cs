using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Stubs;

namespace Oblatia.AdminTools.Libs.CEDevice;

/// <summary>
/// Base of a device UI library's entry class (Main). Name and description default to the caption
/// and description of the library's DeviceLibraryFs, the icon to none, and the device description
/// to the pages and parameters of a device created for the version.
/// </summary>
public abstract class CELibraryUIBase : AtLibraryUI
{
    protected CELibraryUIBase(CELibraryUIContext context)
    {
        CoreClient = context.Client;
    }

    public ICoreClient CoreClient { get; }

    public override string Name => DeviceLibraryFs.Caption;

    public override string Description => DeviceLibraryFs.Description;

    public override byte[] LibraryIcon => null;

    public AtUILibraryDevice GetLibraryUI(DeviceVersion version, Runtime runtime) => CreateDevice(version, runtime);

    public override AtDeviceDescription GetDeviceDescription(DeviceVersion version)
    {
        var configuration = (GetLibraryUI(version, StubRuntime.Instance) as CeUiLibraryDeviceBase)?.Configuration;
        return new AtDeviceDescription
        {
            Version = version,
            Pages = configuration?.Pages.Values.ToList() ?? [],
            Parameters = configuration?.Parameters.Values.ToList() ?? [],
        };
    }
}
