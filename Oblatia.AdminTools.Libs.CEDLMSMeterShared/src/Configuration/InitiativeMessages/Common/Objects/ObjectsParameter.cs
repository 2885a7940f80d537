/*
 * Describes one on/off entry in a push channel's object list: a checkbox that says whether a
 * single InitiativeMessageObjects value is included. The owning group creates one of these per
 * enum value, reads and writes it through Values[0], and combines all of them into one bit mask.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Objects;

/// <summary>
/// Параметр: "Параметр_Объекты_{ObjSymbol}".
/// </summary>
public class ObjectsParameter : CommonParameter
{
  /// <summary>
  /// Enum value this checkbox stands for; the group tests and sets it as a bit in the combined
  /// mask.
  /// </summary>
  public readonly InitiativeMessageObjects ObjectSymbol;

  /// <param name="objectSymbol">Символ объекта.</param>
  /// <param name="pushNumber">Номер Push.</param>
  /// <param name="hesSymbolForTag">Символ номера Push объекта с учётом ПО.Push-1 и Push-2 остаются без изменений.</param>
  public ObjectsParameter(InitiativeMessageObjects objectSymbol, string pushNumber, string hesSymbolForTag) : base(null,
    [CommonMethods.GetTagObis(hesSymbolForTag)])
  {
    ObjectSymbol = objectSymbol;

    Visible = true;
    State = ParameterState.Enabled;
    ParameterAccessLevel = ParameterAccessLevel.ReadWrite;
    Editable = true;
    // Symbol is unique per push and object, while RelationKey is the same for every object of one
    // push, which ties the checkboxes of one list together.
    Symbol = $"AT_{pushNumber}_{objectSymbol}";
    RelationKey = $"AT_{pushNumber}_OBJECTS";

    // Exactly one value is created, because the group always addresses Values[0]; it starts as
    // null, so a write before any read or edit fails for this entry.
    Values = new ObservableCollection<ParameterValue>
    {
      new (null)
      {
        Editable = true,
        Editor = Editor.CreateCheckbox(), Value = null
      }
    };
  }
}
