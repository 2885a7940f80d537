using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Application.Features.DeviceLibrary;

/// <summary>
/// The description (parameters and pages) of a device version, from the UI library that holds it;
/// null when no loaded library holds the version.
/// </summary>
public sealed class AtDeviceDescriptionQueryHandler(IAdminToolsLibraryStore libraryStore) : IGetSingleInstanceOperationHandler<AtDeviceDescription, DeviceVersion>
{
    public Task<AtDeviceDescription?> Get(DeviceVersion criteria)
    {
        var library = libraryStore.DevicesLibraryUI.Select(x => x.Value)
            .FirstOrDefault(x => ReferenceEquals(x.DeviceLibraryFs, criteria.DeviceLibrary) || x.DeviceLibraryFs.DevVersions.Contains(criteria));
        return Task.FromResult(library?.GetDeviceDescription(criteria));
    }
}
