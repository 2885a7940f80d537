using Oblatia.AdminTools.DataModel;
using System;

namespace Oblatia.AdminTools.Libs.CEDevice.Attrubutes;


/// <summary>
/// Мета атрибут, сопоставляющий тип с целевым узлом отображения дерева классам устройств
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class AtNodeAttribute : Attribute
{
    /// <summary>
    /// Path segments are separated by '/', and empty segments are ignored. By the listed values,
    /// the default ValuesPage | ActionsPage | JournalPage is 7 | 6 | 5 = 7, the same as ValuesPage.
    /// A node gets the type of the path that created it.
    /// </summary>
    public AtNodeAttribute(string path, TreeNodesType treeNodeType = TreeNodesType.ValuesPage | TreeNodesType.ActionsPage | TreeNodesType.JournalPage)
    {
        Value = path;
        TreeNodeType = treeNodeType;
    }

    /// <summary>
    /// Значение атрибута (Целевой пути в дереве)
    /// </summary>
    public string Value { get; }

    /// <summary>
    /// Тип страницы дерева:
    /// <list type="bullet">
    /// <item>Values = 1,</item>
    /// <item>Journal = 2,</item>
    /// <item>Actions = 4,</item>
    /// <item>ValuesPage = 7,</item>
    /// <item>ActionsPage = 6,</item>
    /// <item>JournalPage = 5,</item>
    /// <item>ValuesJournalPage = 3,</item>
    /// <item>AllPagesEnabled = 0;</item>
    /// </list>
    /// </summary>
    public TreeNodesType TreeNodeType { get; }
}
