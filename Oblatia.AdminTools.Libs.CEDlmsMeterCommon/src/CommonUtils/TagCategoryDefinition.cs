/*
 * Groups tag definitions into one category, identified by a symbol and a caption key.
 */
using System.Collections.Generic;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils
{
    /// <summary>
    /// Record equality compares Tags by reference, not by its elements.
    /// </summary>
    public record TagCategoryDefinition(string Symbol, string CaptionKey, IEnumerable<TagDefinition> Tags) { }
}
