/*
 * Declares a core singleton with init that creates IAdminToolsStorage instances.
 */
namespace Oblatia.AdminTools.Core.Abstractions;

public interface IAdminToolsStorageFactory : ICoreSingletonServiceWithInit
{
    IAdminToolsStorage CreateAdminToolsStorage();
}
