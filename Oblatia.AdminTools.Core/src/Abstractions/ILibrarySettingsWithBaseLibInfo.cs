using Oblatia.AdminTools.Core.Models;

namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Loads the settings with their library.
/// </summary>
public interface ILibrarySettingsWithBaseLibInfo : ISpecification<LibrarySettings>;
