/*
 * Read-only variant of NumberEditorCommonParameter: it always passes onlyRead as true and no
 * relation key, and leaves the other options to the caller.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls
{
  public class NumberEditorReadOnlyCommonParameter : NumberEditorCommonParameter
  {
    public NumberEditorReadOnlyCommonParameter(Type editorType, long? min = null, long? max = null, Tag[] tags = null, string caption = null) 
			: base(editorType, min, max, tags, true, null, caption) { }
  }
}
