using Oblatia.AdminTools.Core.Models;

namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Loads the root state with its active tab.
/// </summary>
public interface IApplicationRootStateWithAllInformation : ISpecification<ApplicationRootState>;
