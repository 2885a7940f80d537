using Oblatia.AdminTools.Core.Models;

namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Loads the device with its net node, UI library and library settings.
/// </summary>
public interface IAdminToolsDevicesWithAllInformation : ISpecification<AdminToolsDevice>;
