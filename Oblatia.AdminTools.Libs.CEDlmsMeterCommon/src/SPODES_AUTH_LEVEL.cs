namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon;

/// <summary>
/// Meter authorization levels.
/// </summary>
public enum SPODES_AUTH_LEVEL
{
    /// <summary>No meter auth.</summary>
    none = 0,

    /// <summary>Public level.</summary>
    Public = 16,

    /// <summary>Reader level.</summary>
    Reader = 32,

    /// <summary>Configurator level.</summary>
    Configurator = 48,
}
