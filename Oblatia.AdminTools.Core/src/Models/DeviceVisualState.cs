using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Shared;

namespace Oblatia.AdminTools.Core.Models;

/// <summary>
///  Состояние визуальных элементов редактора.
/// Этот класс определяет схему, которая используется для сохранения в профиль устройства</summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "$type")]
[JsonDerivedType(typeof(DeviceVisualStateVersion1), typeDiscriminator: "v1")]
public abstract class DeviceVisualStateBase
{
    /// <summary>
    /// Only derived schemas can be created; "$type" with value "v1" selects
    /// DeviceVisualStateVersion1 when reading, so each new schema needs its own JsonDerivedType.
    /// </summary>
    protected DeviceVisualStateBase()
    {
    }
}

/// <summary>
/// Класс по умолчанию для хранения информации о визуальном состоянии устройства в профиле устройства
/// </summary>
public class DeviceVisualStateVersion1 : DeviceVisualStateBase
{
    /// <summary>
    /// Строковый идентификатор (Symbol) выбранного узла
    /// </summary>
    public string SelectedNodeSymbol { get; set; } = string.Empty;

    /// <summary>
    /// Словарь (Symbol, IsExpanded) с состояниями разворачивания узлов
    /// </summary>
    public Dictionary<string, bool> ExpandedNodes { get; set; } = [];

    /// <summary>
    /// Состояние ToggleButton “Выбрать всё” в навигатора странице: Symbol (DeviceNode.Symbol) - Value (CheckAll)
    /// </summary>
    public Dictionary<string, bool> CheckAllNodes { get; set; } = [];

    /// <summary>
    /// Состояние разворачивания групп страницы: Symbol (Group.Symbol) - Value (Group.Expanded)
    /// </summary>
    public Dictionary<string, bool> ExpandedGroups { get; set; } = [];
    
    /// <summary>
    /// Состояние ToggleButton “Выбрать всё” в хедере группы страницы: Symbol (Group.Symbol) - Value (Group.CheckAll)
    /// </summary>
    public Dictionary<string, bool> CheckAllGroups { get; set; } = [];

    /// <summary>
    /// Отметки параметров устройства: Symbol (Parameter.Symbol) - Value (параметр отмечен)
    /// </summary>
    public Dictionary<string, bool> CheckedParameters { get; set; } = [];

    /// <summary>
    /// Nodes without a symbol all share the key "UNDEFINED_NODE". Parameters save true only for On,
    /// so any other state is stored as false.
    /// </summary>
    public static DeviceVisualStateVersion1 Create(AtNetDevice netDevice)
    {
        return new DeviceVisualStateVersion1
        {
            SelectedNodeSymbol = netDevice.SelectedNode?.Symbol,

            ExpandedNodes = netDevice.AllNodes.ToDictionarySafe(x => x.Symbol ?? "UNDEFINED_NODE", x => x.IsExpanded),
            
            CheckAllNodes = netDevice.AllNodes.ToDictionarySafe(x => x.Symbol ?? "UNDEFINED_NODE", x => x.CheckAll),

            ExpandedGroups = netDevice.AllPages.SelectMany(x => x.Groups).ToDictionarySafe(x => x.Symbol, x => x.Expanded),
            
            CheckAllGroups = netDevice.AllPages.SelectMany(x => x.Groups).ToDictionarySafe(x => x.Symbol, x => x.CheckAll),

            CheckedParameters = netDevice.AllParameters.ToDictionarySafe(x => x.Symbol, x => x.State == ParameterState.On)
        };
    }

    /// <summary>
    /// Only items whose symbol is found in the saved dictionaries are changed; all others keep
    /// their current state, so an older profile applies partially.
    /// </summary>
    public void ApplyToDevice(AtNetDevice netDevice)
    {
        foreach (var node in netDevice.AllNodes)
        {
            var nodeSymbol = node.Symbol;

            // If several nodes carry the saved symbol, the last one in AllNodes ends up selected.
            if (nodeSymbol == SelectedNodeSymbol)
            {
                netDevice.SelectedNode = node;
            }

            if (!string.IsNullOrEmpty(nodeSymbol))
            {
                if (ExpandedNodes.TryGetValue(nodeSymbol, out bool isExpanded))
                {
                    node.IsExpanded = isExpanded;
                }

                if (CheckAllNodes.TryGetValue(nodeSymbol, out bool checkAll))
                {
                    node.CheckAll = checkAll;
                }
            }

            // Groups and parameters are reached only through nodes whose page is a Page. Group
            // entries are keyed by symbol alone, so groups sharing a symbol on different pages get
            // the same state.
            if (node.PageObj is Page page)
            {
                foreach (var group in page.Groups)
                {
                    var symbol = group.Symbol;
                    if (!string.IsNullOrEmpty(symbol))
                    {
                        if (ExpandedGroups.TryGetValue(symbol, out var groupIsExpanded))
                        {
                            group.Expanded = groupIsExpanded;
                        }

                        if (CheckAllGroups.TryGetValue(symbol, out var groupCheckAll))
                        {
                            group.CheckAll = groupCheckAll;
                        }
                    }

                    foreach (var param in group.Parameters)
                    {
                        var paramSymbol = param.Symbol;
                        if (!string.IsNullOrEmpty(paramSymbol) && CheckedParameters.TryGetValue(paramSymbol, out bool isChecked))
                        {
                            // A saved false always becomes Off, whatever non-On state the
                            // parameter had when saved.
                            param.State = isChecked ? ParameterState.On : ParameterState.Off;
                        }
                    }
                }
            }
        }
    }
}
