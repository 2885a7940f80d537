/*
 * Describes one tag by its symbol, caption key and whether it is selected.
 */
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils
{
    public record TagDefinition(string symbol, string CaptionKey, bool Selected) { }
}
