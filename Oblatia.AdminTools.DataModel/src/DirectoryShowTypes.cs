/*
 * Directory display modes, tile or table. N equals their count, 2.
 */
namespace Oblatia.AdminTools.DataModel;

public enum DirectoryShowTypes
{
    Tile,
    Table,

    N
}
