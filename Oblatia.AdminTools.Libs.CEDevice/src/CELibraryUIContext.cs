using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDevice;

/// <summary>
/// What the program hands a device UI library when it loads it (the loader fills the library's
/// ICoreClient constructor parameter from its services).
/// </summary>
public record CELibraryUIContext(ICoreClient Client);
