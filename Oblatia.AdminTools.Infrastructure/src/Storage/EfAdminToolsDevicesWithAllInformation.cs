using System.Linq;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Microsoft.EntityFrameworkCore;

namespace Oblatia.AdminTools.Infrastructure.Storage;

/// <summary>
/// Спецификация для загрузки данных об устройствах.
/// Спецификация включает в себя загрузку данных сетевых узлов, библиотек UI и подключения связкой.
/// </summary>
[EfSpecification]
internal class EfAdminToolsDevicesWithAllInformation : IAdminToolsDevicesWithAllInformation
{
    public IQueryable<AdminToolsDevice> Apply(IQueryable<AdminToolsDevice> source)
    {
        // Loads the related entities in the same query. ThenInclude also brings each settings'
        // RefLibrary. Navigations with a null key stay null.
        return source.Include(x => x.UILibrary)
                     .Include(x => x.DeviceLibrarySettings).ThenInclude(x=>x.RefLibrary)
                     .Include(x => x.ChannelLibrarySettings).ThenInclude(x => x.RefLibrary)
                     .Include(x => x.ProtocolLibrarySettings).ThenInclude(x => x.RefLibrary)
                     .Include(x => x.NetNode);
    }
}
