/*
 * Holds public flags and a focused tree node; it has no logic of its own.
 */
namespace Oblatia.AdminTools.DataModel;

public class RefreshView
{
    public bool RefreshPage;
    public bool RefreshBookmarksTree;
    public TreeNode FocusedNode { get; set; }
    public bool IsUserValueUpdate { get; set; }
}
