/*
 * Kinds of library, with none as the zero default value.
 */
namespace Oblatia.AdminTools.Core.Models;

public enum LibraryType
{
    none,
    Channel,
    Protocol,
    Device,
    Device_UI,
    Plugin
}
