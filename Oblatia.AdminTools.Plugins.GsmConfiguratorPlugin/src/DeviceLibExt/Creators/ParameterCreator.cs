/*
 * Turns GSM modem parameter models (a GsmParameter and its IGsmValue items) into AdminTools
 * Parameter objects that carry one or more ParameterValue editors, and wires data flow in both
 * directions. Edits made in an editor reach the model through that ParameterValue's ValueUpdated
 * handler, which writes item.Value. Values read from the modem reach the editors through the
 * delegate stored in item.ValueUpdated, which also sets the parameter's ExecState and treats a
 * boxed int.MinValue as a failed read. Packed numbers are split in one of two ways: a work-mode
 * combo box plus a multi-select list box, where each edit recomputes the whole number from both
 * editors, or two combo boxes, where each edit rewrites only its own bit frame of item.Value. A
 * PropertyChanged handler on each built Parameter copies its State back to the Send flag of the
 * model parameter that has the same Symbol.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Util;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools;
using Oblatia.AdminTools.PluginSDK;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Creators
{
    /// <summary>
    /// Every member is static, and the public entry points are ReturnATParametrFromGSM and
    /// ReturnATParametrFromGSMCtrl. Each call returns a new Parameter and assigns fresh
    /// ValueUpdated delegates to the model values it builds editors for. After a second call, modem
    /// reads therefore update only the most recently built editors.
    /// </summary>
    class ParameterCreator
    {
        // Список полей и их типов, которые не нужно обрабатывать в общем порядке
        static readonly List<EditorType> _exceptionType =new List<EditorType>() { EditorType.FixedList, EditorType.BitFieldWithoutValue8Bit, EditorType.BitFieldWithoutValue8BitGx, EditorType.NbWorkMode, EditorType.NotExists, EditorType.TrafficAndFreq, EditorType.TrafficAndFreqGs, EditorType.BaletTemplate, EditorType.GsNbWorkMode };
        /// <summary>
        /// Словарь соответствие индесов значений ComboBox и битов поля ConfigJsonModel.NbWorkMode в перечислении в ConfigJsonModel.NbWorkMode.cs
        /// </summary>
        static readonly Dictionary<int, int> _indexInEditorAndIndexInParamNbWorkModeCB = new()
        {
            { 1, 6 },{ 2, 0 },{ 3, 3 },{ 4, 7 }
        };
        /// <summary>
        /// Словарь соответствие индесов значений ListBox и битов поля ConfigJsonModel.NbWorkMode в перечислении в ConfigJsonModel.NbWorkMode.cs
        /// </summary>
        static readonly Dictionary<int, int> _indexInEditorAndIndexInParamNbWorkModeLB = new()
        {
            { 0, 4 },{ 1, 1 },{ 2, 2 },{ 3, 5 }
        };
        /// <summary>
        /// Словарь соответствие индесов значений ComboBox и битов поля ConfigJsonModel.NbWorkMode в перечислении в ConfigJsonModel.GsNbWorkMode.cs
        /// </summary>
        static readonly Dictionary<int, int> _indexInEditorAndIndexInParamGsNbWorkModeCB = new()
        {
            { 1, 7 },{ 2, 1 },{ 3, 4 }
        };
        /// <summary>
        /// Словарь соответствие индесов значений ListBox и битов поля ConfigJsonModel.NbWorkMode в перечислении в ConfigJsonModel.GsNbWorkMode.cs
        /// </summary>
        static readonly Dictionary<int, int> _indexInEditorAndIndexInParamGsNbWorkModeLB = new()
        {
            { 0, 5},{ 1, 2 },{ 2, 3 },{ 3, 6 },{ 4, 9 }
        };

        /// <summary>
        /// Positions in the NB-IoT work-mode combo box built by AddNbWorkModeParValueInParam.
        /// Position 0 is the added "---" entry, and positions 1 to 4 are the keys of
        /// _indexInEditorAndIndexInParamNbWorkModeCB. The Gs variant stores the same numbers as
        /// literals.
        /// </summary>
        enum ModeIndex : int
        {
            /// <summary>
            /// Nothing has no key in either mode dictionary, so every handler tests for it before a
            /// dictionary lookup and then sets no mode bit at all.
            /// </summary>
            Nothing = 0,
            /// <summary>
            /// Client maps to bit 6 (64). Both work-mode builders also set bit 0 together with it.
            /// </summary>
            Client = 1,
            ClientDalnovo = 2,
            Server = 3,
            /// <summary>
            /// Nidd maps to bit 7 (128). When the NB-IoT read callback sees that bit, it empties
            /// the list-box selection and returns early.
            /// </summary>
            Nidd = 4,
        }

        /// <summary>
        /// Builds the modem-to-editor callback shared by the Text, Password and number editors. The
        /// returned lambda captures parameterValue and res, so every later read keeps updating
        /// these same two objects.
        /// </summary>
        static IGsmValue.ValueUpdatedDelegete GetDefaultGsmUpdateValue(ParameterValue parameterValue, Parameter res)
        {
            return value =>
            {
                // A boxed int equal to int.MinValue marks a failed read: only ExecState changes,
                // and the editor keeps its old value. Because of the is-int test, the same number
                // boxed as another type is not treated as an error.
                if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                {
                    res.ExecState = ParameterExecutionState.IsError;
                    return;
                }
                // With both operands typed as object, != and == compare references, not values.
                // Two separately boxed equal numbers therefore count as different, and the
                // incoming value is copied. Every path past the error check ends with ExecState
                // NotExecuted and State Normal, but only this first branch also stores the value.
                if (value != parameterValue.Value)
                {
                    parameterValue.Value = value;
                    res.ExecState = ParameterExecutionState.NotExecuted;
                    // When Parameter raises PropertyChanged for State, StatePropSendChange clears
                    // Send on the model parameter with the same Symbol, so a fresh read from the
                    // modem drops the send mark.
                    res.State = ParameterState.Normal;
                    return;
                }
                else if (value == parameterValue.Value && value == (object)"")
                {
                    res.ExecState = ParameterExecutionState.NotExecuted;
                    res.State = ParameterState.Normal;
                    return;
                }
                else
                {
                    res.ExecState = ParameterExecutionState.NotExecuted;
                    res.State = ParameterState.Normal;
                    return;
                }

            };
        }
        /// <summary>
        /// Метод для создания параметра формата программы
        /// </summary>
        /// <param name="gsmParameter">Параметр модема</param>
        /// <param name="group">Группа параметра</param>
        public static Parameter ReturnATParametrFromGSM(GsmParameter gsmParameter, Group group)
        {

            // Caption, flags, Symbol and the State subscription are set up first. After that, one
            // or more ParameterValue objects are added for each model value.
            Parameter res = new();
            var gsmParamTitle = gsmParameter.GetTitle(Main.CurrentCulture.Name); // Получение заголовка  парамера из модели
            res.ParameterAccessLevel = ParameterAccessLevel.User;
            // A model Header of 42 forces Readonly. Every other header keeps the User level
            // assigned just above.
            if (gsmParameter.Header == 42)
            {
                res.ParameterAccessLevel = ParameterAccessLevel.Readonly;
            }
            // An empty localized title falls back to the value of the first Title entry. First
            // throws when Title has no entries.
            if (gsmParamTitle == String.Empty)
            {
                res.Caption = gsmParameter.Title.First().Value;
            }
            else
            {
                res.Caption = gsmParamTitle;
            }

            res.Editable = true;
            res.Visible = true;
            res.GroupObj = group;
            // Symbol must be assigned before the subscription below, because StatePropSendChange
            // finds the model parameter by this Symbol.
            res.Symbol = gsmParameter.Symbol;

            //подписываем параметры к событию, которое позволяет отфильтровать параметры, который пользователь отправил на модем
            res.PropertyChanged += StatePropSendChange;
            // Setting Highlight after subscribing passes through StatePropSendChange, which sets
            // Send on the matching model parameter again when the group is a GroupExt.
            if (gsmParameter.Send)
                res.State = ParameterState.Highlight;
            //Создание редакторов для Значений параметра
            foreach (var item in gsmParameter.GsmValues.OrderBy(x => x.ShowIndex))
            {
                // Placeholder value. The simple editor cases replace it with a newly built value,
                // FixedList and the bit-field lists configure it in place, and the composite cases
                // never add it because the skip check after the switch continues before
                // res.Values.Add.
                var parameterValue = ParameterValueExt.CreateBuilder(item.ValidateService).Build();
                switch (item.EditorType)
                {
                    case EditorType.Text:
                        // The text editor accepts lengths from 0 to MaxValue truncated to int. The
                        // delegate passed to AddDelUpdate copies each edit into item.Value.
                        parameterValue = ParameterValueExt.CreateBuilder(item.ValidateService)
                            .AddEditor(Editor.CreateCommonTextEditor(0, (int)item.MaxValue))
                            .AddDelUpdate((arg, value) =>
                        {
                            item.Value = value.Value;
                        })
                            .SetValue(item.Value).Build();
                        // Modem reads for this value go through the shared callback from
                        // GetDefaultGsmUpdateValue.
                        item.ValueUpdated = GetDefaultGsmUpdateValue(parameterValue, res);
                        break;
                    case EditorType.Password:
                        parameterValue = ParameterValueExt.CreateBuilder(item.ValidateService)
                            // Создается редах-р типа Password в модели данных AdminTools и добавляется у параметра
                            .AddEditor(Editor.CreateCommonPasswordEditor())
                            // В цикле для каждого параметра цикла создается подписка. На событие изменения редактора
                            //   параметра Password для вычитывания значения и отправки его на Gsm модем 
                            .AddDelUpdate((arg, value) =>
                            {
                                item.Value = value.Value;
                            })
                            // Метод присваевает полю Value созданного редактора Password  начений которое вычитано с  Gsm модема
                            .SetValue(item.Value).Build();
                        item.ValueUpdated = GetDefaultGsmUpdateValue(parameterValue, res);
                        break;
                    case EditorType.Ipv4:
                    case EditorType.PhoneNumber:
                    // Ipv4, PhoneNumber and LargeNumber all share an integer number editor whose
                    // bounds are the model's MinValue and MaxValue cast to int.
                    case EditorType.LargeNumber:

                        parameterValue = ParameterValueExt.CreateBuilder(item.ValidateService)
                            // Создается редах-р типа NumberEditor в модели данных AdminTools и добавляется у параметра
                            .AddEditor(Editor.CreateCommonNumberEditorIntValue((int)item.MinValue, (int)item.MaxValue))
                            // В цикле для каждого параметра цикла создается подписка. На событие изменения редактора
                            //   параметра Num для вычитывания значения и отправки его на Gsm модем 
                            .AddDelUpdate((arg, value) =>
                            {
                                item.Value = value.Value;
                            })
                            // Метод присваевает полю Value созданного редактора NumberEditor  начений которое вычитано с  Gsm модема
                            .SetValue(item.Value).Build();
                        item.ValueUpdated = GetDefaultGsmUpdateValue(parameterValue, res);
                        break;
                    case EditorType.CheckBox:
                        // The box starts checked only when item.Value converts to exactly 1. Any
                        // other number, including 2, shows as unchecked.
                        parameterValue = ParameterValueExt.CreateBuilder(item.ValidateService)
                            // Создается редах-р типа CheckBox в модели данных AdminTools и добавляется у параметра
                            .AddEditor(Editor.CreateCheckbox())
                            // В цикле для каждого параметра цикла создается подписка. На событие изменения редактора
                            //   параметра для вычитывания значения и отправки его на Gsm модем 
                            .AddDelUpdate((arg, value) =>
                            {
                                item.Value = value.Value;
                            })
                            // Метод присваевает полю Value созданного редактора CheckBox  начений которое вычитано с  Gsm модема
                            .SetValue(Convert.ToInt32(item.Value) == 1).Build();
                        // Custom read callback. It acts only when the read's "equals 1" state
                        // differs from the box, so a repeated identical read leaves ExecState
                        // untouched.
                        item.ValueUpdated = value =>
                        {
                            if (Convert.ToInt32(value) == 1 != Convert.ToBoolean(parameterValue.Value))
                            {
                                // A failed read counts as "not 1", so the error is flagged only
                                // while the box is checked. With the box unchecked, such a read is
                                // ignored entirely.
                                if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                                {
                                    res.ExecState = ParameterExecutionState.IsError;
                                    return;
                                }
                                // The raw modem number is stored, not a bool. The comparison above
                                // copes with this because Convert.ToBoolean treats any non-zero
                                // number as true.
                                parameterValue.Value = value;
                                res.ExecState = ParameterExecutionState.NotExecuted;
                            }
                        };
                        break;
                    case EditorType.NbWorkMode:
                        // CreateNbNetType adds its two combo values to res directly. The
                        // placeholder for this item is skipped after the switch.
                        CreateNbNetType(res, item);
                        break;
                    case EditorType.FixedList:
                        // Создается список Combo-Box с значениями
                        List<string> tmp = new List<string>();
                        foreach (var fixedValue in (item as GsmValueFixed).FixedValues)
                        {
                            // Only ru-RU selects the Russian name, and every other UI culture uses
                            // the en-GB entry, so names are needed under both keys.
                            tmp.Add(fixedValue.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                        }

                        // The combo list follows FixedValues order, so combo index i stands for
                        // FixedValues[i].
                        object[] listComboBox = tmp.ToArray();
                        var editor = Editor.CreateCommonComboBox(listComboBox);
                        // В цикле для каждого параметра цикла создается подписка. На событие изменения редактора
                        //   параметра Прочитанное занчение передается в Combo-Box для отображения На Gsm модем не отсылается
                        parameterValue.Value = 0;
                        // Maps a raw modem number to the combo index of the first entry whose
                        // Value converts to the same int. For entry values 0, 2 and 5, a read of 5
                        // selects index 2.
                        item.ValueUpdated = value =>
                        {
                            try
                            {
                                if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                                {
                                    res.ExecState = ParameterExecutionState.IsError;
                                    return;
                                }
                                // With no matching entry, FirstOrDefault yields null and IndexOf
                                // then returns -1, which becomes the combo value. A conversion
                                // error throws instead; the catch below swallows it, leaving the
                                // editor value and ExecState as they were.
                                parameterValue.Value = (item as GsmValueFixed).FixedValues.IndexOf((item as GsmValueFixed).FixedValues.FirstOrDefault(x => Convert.ToInt32(x.Value) == Convert.ToInt32(value)));
                                res.ExecState = ParameterExecutionState.NotExecuted;
                            }
                            catch (Exception e)
                            {
                                if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                                {
                                    res.ExecState = ParameterExecutionState.IsError;
                                    return;
                                }
                            }

                        };
                        // The editor is attached after the read callback. The editor-to-model
                        // handler for this case is set after the switch.
                        parameterValue.Editor = editor;
                        break;
                    case EditorType.TrafficAndFreq:
                        // The NB-IoT traffic-and-frequency field becomes a mode combo box plus a
                        // list box, and the helper adds both to res.
                        AddNbWorkModeParValueInParam(res, item);

                        break;
                    case EditorType.TrafficAndFreqGs:
                        // Same split for Gs modems, except that entries are looked up by
                        // ValuableIndex instead of list position.
                        AddGsNbWorkModeParValueInParam(res, item);

                        break;
                    case EditorType.BitFieldWithoutValue8Bit:
                        //создается лист нужных значений для редактора
                        List<string> parameterValuesBitListBoxNbIotWorkMode = new List<string>();
                        // Names are listed in ValuableIndex order, so list-box index i stands for
                        // the i-th bit entry after sorting.
                        foreach (var fixedValue in ((item as GsmValueBitField).BitValues.OrderBy(x => x.ValuableIndex)))
                        {
                            parameterValuesBitListBoxNbIotWorkMode.Add(fixedValue.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                        }
                        //Создается редактор
                        listComboBox = parameterValuesBitListBoxNbIotWorkMode.ToArray();
                        // This first selection comes from GetSetBitIndices. It is overwritten when
                        // the read callback installed after the switch is invoked with item.Value.
                        parameterValue.Value = BitWorkMethods.GetSetBitIndices(Convert.ToUInt32(item.Value)).ToArray(); parameterValue.Editor = Editor.CreateCommonListBox(listComboBox);
                        break;
                    case EditorType.BitFieldWithoutValue8BitGx:
                        //создается лист нужных значений для редактора
                        List<string> parameterValuesBitListBoxGs = new List<string>();
                        foreach (var fixedValue in ((item as GsmValueBitField).BitValues.OrderBy(x => x.ValuableIndex)))
                        {
                            parameterValuesBitListBoxGs.Add(fixedValue.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                        }
                        //Создается редактор
                        listComboBox = parameterValuesBitListBoxGs.ToArray();
                        // The Gx list gets the same seeding, which is likewise replaced by the
                        // call after the switch.
                        parameterValue.Value = BitWorkMethods.GetSetBitIndices(Convert.ToUInt32(item.Value)).ToArray(); parameterValue.Editor = Editor.CreateCommonListBox(listComboBox);
                        break;
                    case EditorType.BaletTemplate:
                        // Balance-template values get two text editors from
                        // CreateBalanceTemlateEditor and, like the other composite types, never
                        // add the placeholder.
                        CreateBalanceTemlateEditor(res, item);

                        break;
                    case EditorType.GsNbWorkMode:
                        // GsNbWorkMode becomes two combo boxes over the frames that
                        // CreateGsmWorkMode reads at bit offsets 0 and 4.
                        CreateGsmWorkMode(res, item);
                        break;
                    case EditorType.NotExists:
                        // NotExists produces no value at all, because the skip check below
                        // continues before res.Values.Add.
                        break;

                }
                if (item.EditorType == EditorType.FixedList)
                {
                    parameterValue.ValueUpdated = (arg, value) =>
                    {
                        // Editor-to-model direction: the combo index picks an entry, and that
                        // entry's Value goes to the model, so index 1 writes FixedValues[1].Value.
                        item.Value = (item as GsmValueFixed).FixedValues[Convert.ToInt32(value.Value)].Value;
                    };
                }
                else if (item.EditorType == EditorType.BitFieldWithoutValue8Bit)
                {
                    parameterValue.ValueUpdated = (arg, value) =>
                    {
                        // Rebuilds the number from zero out of the selected list indices, using
                        // each index directly as the bit number, so selecting indices 0 and 2 sets
                        // bits 0 and 2. The read callback below uses ValuableIndex - 1 instead, so
                        // a selection survives a round trip only when the sorted ValuableIndex
                        // values run 1, 2, 3 and so on.
                        int n = 0;
                        foreach (var changedBit in (value.Value as Array))
                        {
                            n = n.SetBit((int)changedBit);
                        }
                        item.Value = n;
                    };
                    item.ValueUpdated = value =>
                    {
                        if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                        {
                            res.ExecState = ParameterExecutionState.IsError;
                            return;
                        }
                        var valueatt = parameterValue.Value;
                        parameterValue.Value = null;
                        var i = 0;
                        var ret = new List<int>();
                        foreach (var changedBit in (item as GsmValueBitField).BitValues.OrderBy(x => x.ValuableIndex))
                        {
                            // Bit ValuableIndex - 1 of the read decides whether list position i is
                            // selected. With ValuableIndex values 1, 2 and 3 and a read of 5, bits
                            // 0 and 2 are set and the selection becomes [0, 2].
                            if (BitWorkMethods.IsBitSet(Convert.ToInt32(value), changedBit.ValuableIndex - 1))
                            {
                                ret.Add(i);
                            }
                            i++;
                        }
                        // The indices are boxed into an object array, the same shape the list-box
                        // handler above iterates as an Array.
                        parameterValue.Value = ret.Cast<object>().ToArray();
                        res.ExecState = ParameterExecutionState.NotExecuted;
                    };
                    // Runs the read callback once with the value already in the model to seed the
                    // selection. ExecState is then reset to Normal because the callback has just
                    // set NotExecuted.
                    item.ValueUpdated(item.Value);
                    res.ExecState = ParameterExecutionState.Normal;
                }
                else if (item.EditorType == EditorType.BitFieldWithoutValue8BitGx)
                {
                    // The bit offset depends on the node's module type. Nx02 and Gx04 shift each
                    // index up by one, while Gx01 uses it as it is, so index 0 sets bit 1 on Nx02
                    // and bit 0 on Gx01. With any other module type, or a group that is not a
                    // GroupExt, no bits are set and item.Value becomes 0.
                    parameterValue.ValueUpdated = (arg, value) =>
                    {
                        int n = 0;
                        foreach (var changedBit in (value.Value as Array))
                        {
                            if (group is GroupExt groupExt && (groupExt.Node.CurrentModuleType == ModuleType.Nx02 || groupExt.Node.CurrentModuleType == ModuleType.Gx04))
                                n = n.SetBit((int)changedBit+1);
                            if (group is GroupExt groupExtGx01 && groupExtGx01.Node.CurrentModuleType == ModuleType.Gx01)
                                n = n.SetBit((int)changedBit);
                        }
                        item.Value = n;
                        // Only an edit flagged IsUserValueUpdate marks the parameter NotExecuted.
                        // Other updates rewrite item.Value without touching ExecState.
                        if (arg.IsUserValueUpdate)
                            res.ExecState = ParameterExecutionState.NotExecuted;
                    };
                    item.ValueUpdated = value =>
                    {
                        if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                        {
                            res.ExecState = ParameterExecutionState.IsError;
                            return;
                        }
                        var i = 0;
                        var ret = new List<int>();
                        foreach (var changedBit in ((item as GsmValueBitField).BitValues.OrderBy(x => x.ValuableIndex)))
                        {
                            // Unlike the write path above, reading ignores the module type and
                            // tests bit ValuableIndex - 1 for every entry.
                            if (BitWorkMethods.IsBitSet(Convert.ToInt32(value), changedBit.ValuableIndex - 1))
                            {
                                ret.Add(i);
                            }
                            i++;
                        }
                        parameterValue.Value = ret.Cast<object>().ToArray();
                        res.ExecState = ParameterExecutionState.NotExecuted;
                    };
                    // Same seeding as for the 8-bit list: one read with the current model value,
                    // then ExecState back to Normal.
                    item.ValueUpdated(item.Value);
                    res.ExecState = ParameterExecutionState.Normal;
                }
                else if (item.EditorType == EditorType.NbWorkMode || item.EditorType == EditorType.NotExists ||
                         item.EditorType ==EditorType.TrafficAndFreq ||item.EditorType ==EditorType.BaletTemplate || item.EditorType ==EditorType.GsNbWorkMode || item.EditorType==EditorType.TrafficAndFreqGs)
                {
                    // Composite types have already added their own values and NotExists has none,
                    // so the placeholder is not added for them.
                    continue;
                }
                // Every other type adds its single value here, including the bit-field list boxes
                // configured in place.
                res.Values.Add(parameterValue);

            }
            return res;
        }

        /// <summary>
        /// Из Параметра нащей модели создается параметр формата программы
        /// </summary>
        /// <param name="gsmParameter">Параметр модели Gsm</param>
        /// <param name="group">Группы параметра</param>
        public static Parameter ReturnATParametrFromGSMCtrl(GsmParameter gsmParameter, Group group)
        {

            // Same construction as ReturnATParametrFromGSM, but for a narrower set of editor
            // types. The work-mode and template types have no case here and are skipped after the
            // switch, so they contribute no values.
            Parameter res = new();
            var gsmParamTitle = gsmParameter.GetTitle(Main.CurrentCulture.Name); // Получение заголовка  парамера из модели
            // The access level comes from the model's ParType text, parsed as a
            // ParameterAccessLevel name. Enum.Parse throws ArgumentException when the text matches
            // no member.
            res.ParameterAccessLevel = Enum.Parse<ParameterAccessLevel>(gsmParameter.ParType);
            // Errors reported by the model parameter itself also mark the built parameter IsError.
            // The lambda stays subscribed on gsmParameter and keeps a reference to res.
            gsmParameter.Error += (s, e) => { res.ExecState = ParameterExecutionState.IsError; };
            if (gsmParamTitle == String.Empty)
            {
                res.Caption = gsmParameter.Title.First().Value;
            }
            else
            {
                res.Caption = gsmParamTitle;
            }

            res.Editable = true;
            res.Visible = true;
            res.GroupObj = group;
            res.Symbol = gsmParameter.Symbol;
            //подписываем параметры к событию, которое позволяет отфильтровать параметры, который пользователь отправил на модем
            res.PropertyChanged += StatePropSendChange;
            if (gsmParameter.Send)
                res.State = ParameterState.Highlight;
            //Создание редакторов для Значений параметра
            foreach (var item in gsmParameter.GsmValues.OrderBy(x => x.ShowIndex))
            {
                var parameterValue = ParameterValueExt.CreateBuilder(item.ValidateService).Build();
                // Values carry the model's GsmValueSymbol, or an empty string when it is null.
                parameterValue.Symbol = item.GsmValueSymbol ?? "";
                switch (item.EditorType)
                {
                    case EditorType.Text:
                        parameterValue = ParameterValueExt.CreateBuilder(item.ValidateService)
                            .AddEditor(Editor.CreateCommonTextEditor(0, (int)item.MaxValue))
                            .AddDelUpdate((arg, value) =>
                            {
                                item.Value = value.Value;
                            })
                            .SetValue(item.Value).Build();
                        // The built value replaces the placeholder, so the Symbol is assigned
                        // again here and in each rebuilding case below.
                        parameterValue.Symbol = item.GsmValueSymbol ?? "";
                        item.ValueUpdated = GetDefaultGsmUpdateValue(parameterValue, res);
                        break;
                    case EditorType.Password:
                        parameterValue = ParameterValueExt.CreateBuilder(item.ValidateService)
                            // Создается редах-р типа Password в модели данных AdminTools и добавляется у параметра
                            .AddEditor(Editor.CreateCommonPasswordEditor())
                            // В цикле для каждого параметра цикла создается подписка. На событие изменения редактора
                            //   параметра Password для вычитывания значения и отправки его на Gsm модем 
                            .AddDelUpdate((arg, value) =>
                            {
                                item.Value = value.Value;
                            })
                            // Метод присваевает полю Value созданного редактора Password  начений которое вычитано с  Gsm модема
                            .SetValue(item.Value).Build();
                        parameterValue.Symbol = item.GsmValueSymbol ?? "";
                        item.ValueUpdated = GetDefaultGsmUpdateValue(parameterValue, res);
                        break;
                    case EditorType.Ipv4:
                    case EditorType.PhoneNumber:
                    case EditorType.LargeNumber:

                        parameterValue = ParameterValueExt.CreateBuilder(item.ValidateService)
                            // Создается редах-р типа NumberEditor в модели данных AdminTools и добавляется у параметра
                            .AddEditor(Editor.CreateCommonNumberEditorIntValue((int)item.MinValue, (int)item.MaxValue))
                            // В цикле для каждого параметра цикла создается подписка. На событие изменения редактора
                            //   параметра Num для вычитывания значения и отправки его на Gsm модем 
                            .AddDelUpdate((arg, value) =>
                            {
                                item.Value = value.Value;
                            })
                            // Метод присваевает полю Value созданного редактора NumberEditor  начений которое вычитано с  Gsm модема
                            .SetValue(item.Value).Build();
                        parameterValue.Symbol = item.GsmValueSymbol ?? "";
                        item.ValueUpdated = GetDefaultGsmUpdateValue(parameterValue, res);
                        break;
                    case EditorType.CheckBox:
                        parameterValue = ParameterValueExt.CreateBuilder(item.ValidateService)
                            // Создается редах-р типа CheckBox в модели данных AdminTools и добавляется у параметра
                            .AddEditor(Editor.CreateCheckbox())
                            // В цикле для каждого параметра цикла создается подписка. На событие изменения редактора
                            //   параметра для вычитывания значения и отправки его на Gsm модем 
                            .AddDelUpdate((arg, value) =>
                            {
                                item.Value = value.Value;
                            })
                            // Метод присваевает полю Value созданного редактора CheckBox  начений которое вычитано с  Gsm модема
                            .SetValue(Convert.ToInt32(item.Value) == 1).Build();
                        parameterValue.Symbol = item.GsmValueSymbol ?? "";
                        // Same checkbox read rule as the other builder: only a change of the
                        // "equals 1" state updates the box, and a failed read flags an error only
                        // while the box is checked.
                        item.ValueUpdated = value =>
                        {
                            if (Convert.ToInt32(value) == 1 != Convert.ToBoolean(parameterValue.Value))
                            {
                                if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                                {
                                    res.ExecState = ParameterExecutionState.IsError;
                                    return;
                                }
                                parameterValue.Value = value;
                                res.ExecState = ParameterExecutionState.NotExecuted;
                            }
                        };
                        break;
                    case EditorType.FixedList:
                        // Создается список Combo-Box с значениями
                        List<string> tmp = new List<string>();
                        foreach (var fixedValue in (item as GsmValueFixed).FixedValues)
                        {
                            tmp.Add(fixedValue.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                        }

                        object[] listComboBox = tmp.ToArray();
                        var editor = Editor.CreateCommonComboBox(listComboBox);
                        // В цикле для каждого параметра цикла создается подписка. На событие изменения редактора
                        //   параметра Прочитанное занчение передается в Combo-Box для отображения На Gsm модем не отсылается
                        parameterValue.Value = 0;
                        parameterValue.Symbol = item.GsmValueSymbol ?? "";
                        item.ValueUpdated = value =>
                        {
                            try
                            {
                                if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                                {
                                    res.ExecState = ParameterExecutionState.IsError;
                                    return;
                                }
                                // Unlike FirstOrDefault in the other builder, First throws
                                // InvalidOperationException when no entry matches. The catch below
                                // swallows it, so an unknown code leaves the previous selection in
                                // place.
                                parameterValue.Value = (item as GsmValueFixed).FixedValues.IndexOf((item as GsmValueFixed).FixedValues.First(x => Convert.ToInt32(x.Value) == Convert.ToInt32(value)));
                                res.ExecState = ParameterExecutionState.NotExecuted;
                            }
                            catch (Exception e)
                            {
                                if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                                {
                                    res.ExecState = ParameterExecutionState.IsError;
                                    return;
                                }
                            }

                        };
                        parameterValue.Editor = editor;
                        break;
                    case EditorType.NotExists:
                        break;

                }
                if (item.EditorType == EditorType.FixedList)
                {
                    parameterValue.ValueUpdated = (arg, value) =>
                    {
                        // The editor-to-model mapping is the same index-to-entry-Value lookup as
                        // in the other builder: combo index i writes FixedValues[i].Value.
                        item.Value = (item as GsmValueFixed).FixedValues[Convert.ToInt32(value.Value)].Value;
                    };
                }
                else if (item.EditorType == EditorType.NbWorkMode || item.EditorType == EditorType.NotExists ||
                         item.EditorType == EditorType.TrafficAndFreq || item.EditorType == EditorType.BaletTemplate || item.EditorType==EditorType.GsNbWorkMode || item.EditorType == EditorType.TrafficAndFreqGs)
                {

                    // Composite editor types never match a case in this switch, so this skip is
                    // the only handling they get here.
                    continue;
                }

                // Text, Password, the number types, CheckBox and FixedList each add exactly one
                // value.
                res.Values.Add(parameterValue);
            }
            return res;
        }

        /// <summary>
        /// Метод для создания редактора для шаблона баланса
        /// </summary>
        /// <param name="res">Параметр для которого создается редактор</param>
        /// <param name="item">Значение Параметра программы для добовления</param>
        private static void CreateBalanceTemlateEditor(Parameter res, IGsmValue item)
        {
            // Both template strings are edited as plain text of 0 to 20 characters. item has to be
            // a GsmValueBalanceTemplate, since every cast below uses as and then dereferences the
            // result.
            Editor editorLoad = Editor.CreateCommonTextEditor(0, 20),
                    editorUnLoad = Editor.CreateCommonTextEditor(0, 20);
            // Each value carries its own validator, one for the plus template and one for the
            // minus template.
            var valPlus = new ParameterValue(new List<ParameterValue.ValidationDelegate> { Validators.Validators.ValidateBalanceTeplatePlus });
            var valMinus = new ParameterValue(new List<ParameterValue.ValidationDelegate> { Validators.Validators.ValidateBalanceTeplateMinus });
            // Edits are stored with ToString into the template properties rather than into
            // item.Value.
            valPlus.ValueUpdated = (arg, value) =>
            {
                (item as GsmValueBalanceTemplate).TemplatePlusValue = value.Value.ToString();
            };
            valMinus.ValueUpdated = (arg, value) =>
            {
                (item as GsmValueBalanceTemplate).TemplateMinusValue = value.Value.ToString();
            };
            // The read callback uses its argument only for the error check. The text it shows is
            // reloaded from TemplatePlusValue and TemplateMinusValue.
            item.ValueUpdated = value =>
            {
                if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                {
                    res.ExecState = ParameterExecutionState.IsError;
                    return;
                }
                valPlus.Value = (item as GsmValueBalanceTemplate).TemplatePlusValue;
                valMinus.Value = (item as GsmValueBalanceTemplate).TemplateMinusValue;
                res.ExecState = ParameterExecutionState.NotExecuted;
            };
            valPlus.Editor = editorLoad;
            valMinus.Editor = editorUnLoad;
            // Initial texts come from the model. The plus value is added before the minus value,
            // which fixes their order in res.Values.
            valPlus.Value = (item as GsmValueBalanceTemplate).TemplatePlusValue;
            valMinus.Value = (item as GsmValueBalanceTemplate).TemplateMinusValue;
            res.Values.Add(valPlus);
            res.Values.Add(valMinus);
        }

        /// <summary>
        /// Метод для создания редактора типа сетей и типа связи для Nb-iot модемов
        /// </summary>
        /// <param name="res">Параметр для которого создается редактор</param>
        /// <param name="item">Значение Параметра программы для добовления</param>
        private static void CreateNbNetType(Parameter res, IGsmValue item)
        {
            //Создается списки значений редакторов
            List<string> tmpNetType = new List<string>();
            // FixedValues is split by position: entries 0 to 3 fill the network combo and entries
            // 4 to 6 the frequency combo. The list therefore needs at least seven entries, or
            // GetRange throws ArgumentException.
            List<string> tmpFreqType = new List<string>();
            foreach (var fixedValue in (item as GsmValueFixed).FixedValues.GetRange(0, 4))
            {
                tmpNetType.Add(fixedValue.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
            }
            foreach (var fixedValue in (item as GsmValueFixed).FixedValues.GetRange(4, 3))
            {
                tmpFreqType.Add(fixedValue.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
            }
            object[] listNet = tmpNetType.ToArray();
            Editor editorNet = Editor.CreateCommonComboBox(listNet);
            object[] listFreq = tmpFreqType.ToArray();
            Editor editorFreq = Editor.CreateCommonComboBox(listFreq);
            ParameterValue valNet = new ParameterValue(null);
            ParameterValue valFreq = new ParameterValue(null);
            valNet.ValueUpdated = (arg, value) =>
            {
                // The chosen network entry's Value goes to SetBitFrame together with the current
                // item.Value, offset 0 and length 2. Network combo index i picks FixedValues[i].
                item.Value = BitWorkMethods.SetBitFrame(Convert.ToUInt32(item.Value), 0, Convert.ToUInt32((item as GsmValueFixed).FixedValues[Convert.ToInt32(value.Value)].Value), 2);
            };
            valFreq.ValueUpdated = (arg, value) =>
            {
                // Frequency index i picks FixedValues[4 + i], so index 1 writes the Value of
                // FixedValues[5] into the frame at offset 2 with length 2.
                item.Value = BitWorkMethods.SetBitFrame(Convert.ToUInt32(item.Value), 2, Convert.ToUInt32((item as GsmValueFixed).FixedValues.GetRange(4, 3)[Convert.ToInt32(value.Value)].Value), 2);
            };
            item.ValueUpdated = value =>
            {
                if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                {
                    res.ExecState = ParameterExecutionState.IsError;
                    return;
                }
                // Each frame read from the modem selects the first entry in its range that has the
                // same Value. First throws InvalidOperationException when none matches, and
                // nothing here catches it, so the exception reaches whoever invoked ValueUpdated.
                valNet.Value = (item as GsmValueFixed).FixedValues.GetRange(0, 4).IndexOf((item as GsmValueFixed).FixedValues.GetRange(0, 4).First(x => Convert.ToInt32(x.Value) == Convert.ToInt32(BitWorkMethods.GetBitFrame(Convert.ToUInt32(value), 0, 2))));
                valFreq.Value = (item as GsmValueFixed).FixedValues.GetRange(4, 3).IndexOf((item as GsmValueFixed).FixedValues.GetRange(4, 3).First(x => Convert.ToInt32(x.Value) == Convert.ToInt32(BitWorkMethods.GetBitFrame(Convert.ToUInt32(value), 2, 2))));
                res.ExecState = ParameterExecutionState.NotExecuted;
            };
            valNet.Editor = editorNet;
            valFreq.Editor = editorFreq;
            // Both combos start at index 0 instead of being decoded from item.Value, so they show
            // the modem's setting only after the first read callback runs.
            valNet.Value = 0;
            valFreq.Value = 0;
            res.Values.Add(valNet);
            res.Values.Add(valFreq);
        }


        /// <summary>
        /// Метод для создания редактора типа сетей и типа втоиозии FDD EDT для Gs-iot модемов
        /// </summary>
        /// <param name="res">Параметр для которого создается редактор</param>
        /// <param name="item">Значение Параметра программы для добовления</param>
        private static void CreateGsmWorkMode(Parameter res, IGsmValue item)
        {
            // Same structure as CreateNbNetType with wider ranges: entries 0 to 7 and 8 to 10, so
            // at least eleven are needed, with frames at offsets 0 and 4, each of length 4.
            List<string> tmpNetType = new List<string>();
            List<string> tmpFreqType = new List<string>();
            foreach (var fixedValue in (item as GsmValueFixed).FixedValues.GetRange(0, 8))
            {
                tmpNetType.Add(fixedValue.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
            }
            foreach (var fixedValue in (item as GsmValueFixed).FixedValues.GetRange(8, 3))
            {
                tmpFreqType.Add(fixedValue.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
            }
            object[] listNet = tmpNetType.ToArray();
            Editor editorNet = Editor.CreateCommonComboBox(listNet);
            object[] listFreq = tmpFreqType.ToArray();
            Editor editorFreq = Editor.CreateCommonComboBox(listFreq);
            ParameterValue valNet = new ParameterValue(null);
            ParameterValue valFreq = new ParameterValue(null);
            valNet.ValueUpdated = (arg, value) =>
            {
                item.Value = BitWorkMethods.SetBitFrame(Convert.ToUInt32(item.Value), 0, Convert.ToUInt32((item as GsmValueFixed).FixedValues.GetRange(0, 8)[Convert.ToInt32(value.Value)].Value), 4);
            };
            valFreq.ValueUpdated = (arg, value) =>
            {
                // Index i of the second combo picks FixedValues[8 + i], so index 2 writes the
                // Value of FixedValues[10].
                item.Value = BitWorkMethods.SetBitFrame(Convert.ToUInt32(item.Value), 4, Convert.ToUInt32((item as GsmValueFixed).FixedValues.GetRange(8, 3)[Convert.ToInt32(value.Value)].Value), 4);
            };
            item.ValueUpdated = value =>
            {
                if (value is int && Convert.ToInt32(value) == Int32.MinValue)
                {
                    res.ExecState = ParameterExecutionState.IsError;
                    return;
                }
                valNet.Value =
                    (item as GsmValueFixed).FixedValues.GetRange(0, 8).IndexOf((item as GsmValueFixed).FixedValues
                        .GetRange(0, 8).First(x => Convert.ToInt32(x.Value) == Convert.ToInt32(
                            BitWorkMethods.GetBitFrame(Convert.ToUInt32(value), 0, 4))));
                valFreq.Value = (item as GsmValueFixed)
                    .FixedValues.GetRange(8, 3).IndexOf((item as GsmValueFixed).FixedValues.GetRange(8, 3)
                        .First(x => Convert.ToInt32(x.Value) == Convert.ToInt32(
                            BitWorkMethods.GetBitFrame(Convert.ToUInt32(value), 4, 4))));
                res.ExecState = ParameterExecutionState.NotExecuted;
            };
            valNet.Editor = editorNet;
            valFreq.Editor = editorFreq;
            // Unlike CreateNbNetType, the combos are decoded from the current item.Value during
            // construction. A frame with no matching entry therefore makes First throw out of the
            // builder itself.
            valNet.Value = (item as GsmValueFixed).FixedValues.GetRange(0, 8).IndexOf(
                (item as GsmValueFixed).FixedValues.GetRange(0, 8).First(x =>
                    Convert.ToInt32(x.Value) == Convert.ToInt32(
                        BitWorkMethods.GetBitFrame(Convert.ToUInt32(item.Value), 0, 4))));
            valFreq.Value = (item as GsmValueFixed).FixedValues.GetRange(8, 3).IndexOf(
                (item as GsmValueFixed)
                .FixedValues.GetRange(8, 3).First(x => Convert.ToInt32(x.Value) == Convert.ToInt32(
                    BitWorkMethods.GetBitFrame(Convert.ToUInt32(item.Value), 4, 4))));
            res.Values.Add(valNet);
            res.Values.Add(valFreq);
        }

        /// <summary>
        /// Метод для создания редактора типа наоров мод функционирования и типа связи для Nb-io модемов
        /// </summary>
        /// <param name="param">Параметр для которого создается редактор</param>
        /// <param name="value">Значение Параметра программы для добовления</param>
        private static void AddNbWorkModeParValueInParam(Parameter param, IGsmValue value)
        {
            List<string> tmpCb_type = new List<string>();
            List<string> tmpLb_type = new List<string>();
            // Bit entries sorted by ValuableIndex are addressed by list position, and the same
            // dictionary numbers later serve as bit numbers in Math.Pow. Sorted entry k must
            // therefore describe device bit k, and at least eight entries are needed.
            var fixedValues = (((value as GsmValueBitField).BitValues.OrderBy(x => x.ValuableIndex))).ToList();
            // Combo position 0 is the placeholder for ModeIndex.Nothing. The dictionary keys 1 to
            // 4 are added in key order, so they land at positions 1 to 4.
            tmpCb_type.Add("---");
            foreach (var index in _indexInEditorAndIndexInParamNbWorkModeCB.OrderBy(x => x.Key))
                tmpCb_type.Add(fixedValues[index.Value].Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
            // List-box position j is key j of the list dictionary, which maps 0 to bit 4, 1 to bit
            // 1, 2 to bit 2 and 3 to bit 5.
            foreach (var index in _indexInEditorAndIndexInParamNbWorkModeLB.OrderBy(x => x.Key))
                tmpLb_type.Add(fixedValues[index.Value].Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
            ParameterValue valWork = new ParameterValue(null);
            ParameterValue valAdd = new ParameterValue(null);
            // Read callback: decodes the packed byte into a mode index for the combo and sorted
            // list indices for the list box.
            value.ValueUpdated = a =>
            {
                if (a is int && Convert.ToInt32(a) == Int32.MinValue)
                {
                    param.ExecState = ParameterExecutionState.IsError;
                    return;
                }
                // Convert.ToByte throws OverflowException for reads above 255 or below 0, and that
                // exception is not caught here.
                byte curVal = Convert.ToByte(a);
                if (curVal.IsBitSet(7))
                {
                    valWork.Value = (int)ModeIndex.Nidd;
                    valAdd.Value = (new List<object> { }).ToArray();
                    // The Nidd case returns before the ExecState update at the end, so ExecState
                    // keeps its previous value after such a read.
                    return;
                }

                // After Nidd the priority is Client (bit 6), then Server (bit 3), then ClientDalnovo
                // (bit 0). A byte with bits 6 and 0 set, such as 65, shows as Client. The last
                // branch runs only when none of bits 0, 3, 6 and 7 is set, so exactly one branch
                // runs.
                if (curVal.IsBitSet(6))
                {
                    valWork.Value = (int)ModeIndex.Client;
                    var tmpList = new List<object> { };
                    // Each branch collects the list bits through SetDefaultBits and sorts them
                    // with Order, so the selection follows list-box order.
                    SetDefaultBits(curVal, tmpList);
                    valAdd.Value = tmpList.Order().ToArray();
                }
                else if (curVal.IsBitSet(3))
                {
                    valWork.Value = (int)ModeIndex.Server;
                    var tmpList1 = new List<object> { };
                    SetDefaultBits(curVal, tmpList1);
                    valAdd.Value = tmpList1.Order().ToArray();
                }
                else if (curVal.IsBitSet(0) && !curVal.IsBitSet(6))
                {
                    valWork.Value = (int)ModeIndex.ClientDalnovo;
                    var tmpList2 = new List<object> { };
                    SetDefaultBits(curVal, tmpList2);
                    valAdd.Value = tmpList2.Order().ToArray();
                }
                else if (!curVal.IsBitSet(0) && !curVal.IsBitSet(6) && !curVal.IsBitSet(3) && !curVal.IsBitSet(7))
                {
                    // For a read of 54 (bits 1, 2, 4 and 5), none of the mode bits is set, so the
                    // combo shows "---" and the list selection is [0, 1, 2, 3].
                    valWork.Value = (int)ModeIndex.Nothing;
                    var tmpList3 = new List<object> { };
                    SetDefaultBits(curVal, tmpList3);
                    valAdd.Value = tmpList3.Order().ToArray();
                }
                param.ExecState = ParameterExecutionState.NotExecuted;

            };
            // Combo edit: the packed byte is rebuilt from zero out of the new mode and the list
            // box's current selection, so bits outside the mapped set are not carried over from
            // the previous value.
            valWork.ValueUpdated = (arg, changedValue) =>
            {
                int outVal = 0;
                if (Convert.ToInt32(changedValue.Value) != (int)ModeIndex.Nothing)
                {
                    // The mode bit is 2 to the power of the mapped bit number: Client (index 1)
                    // gives 64, ClientDalnovo 1, Server 8 and Nidd 128. Client also gets bit 0, so
                    // Client plus list index 0 (bit 4) gives 64 | 1 | 16 = 81.
                    outVal |= Convert.ToByte(Math.Pow(2, _indexInEditorAndIndexInParamNbWorkModeCB[Convert.ToInt32(changedValue.Value)]));
                    if (outVal == 64 || outVal == 80) { outVal |= 1; };
                }
                // List indices map through the list dictionary: 0 gives 16, 1 gives 2, 2 gives 4
                // and 3 gives 32. Server with [1, 3] therefore yields 8 | 2 | 32 = 42.
                foreach (var changedBit in (valAdd.Value as Array))
                {
                    outVal |= Convert.ToByte(Math.Pow(2, _indexInEditorAndIndexInParamNbWorkModeLB[Convert.ToInt32(changedBit)]));
                }
                value.Value = outVal;
                param.ExecState = ParameterExecutionState.NotExecuted;
            };
            // List-box edits mirror the combo handler, taking the mode from valWork's current
            // value and the bits from the new selection. Either editor thus produces the same byte
            // for the same pair of choices.
            valAdd.ValueUpdated = (arg, changedValue) =>
            {
                int outVal = 0;
                if (Convert.ToInt32(valWork.Value) != (int)ModeIndex.Nothing)
                {
                    outVal |= Convert.ToByte(Math.Pow(2, _indexInEditorAndIndexInParamNbWorkModeCB[Convert.ToInt32(valWork.Value)]));
                    if (outVal == 64 || outVal == 80) { outVal |= 1; };
                }
                foreach (var changedBit in (changedValue.Value as Array))
                {
                    outVal |= Convert.ToByte(Math.Pow(2, _indexInEditorAndIndexInParamNbWorkModeLB[Convert.ToInt32(changedBit)]));
                }
                value.Value = outVal;
                param.ExecState = ParameterExecutionState.NotExecuted;
            };
            // Editors are attached only after all callbacks are in place.
            valWork.Editor = Editor.CreateCommonComboBox(tmpCb_type.ToArray());
            valAdd.Editor = Editor.CreateCommonListBox(tmpLb_type.ToArray());

            // Seeds both editors from the current model value, then resets ExecState to Normal
            // because the read callback has set NotExecuted (the Nidd case leaves it untouched
            // anyway).
            value.ValueUpdated(value.Value);
            param.ExecState = ParameterExecutionState.Normal;
            // valWork is added before valAdd, which puts the combo before the list among the
            // parameter's values.
            param.Values.Add(valWork);
            param.Values.Add(valAdd);
        }

        /// <summary>
        /// Метод для создания редактора типа наоров мод функционирования и типа связи для Gs-iot модемов
        /// </summary>
        /// <param name="param">Параметр для которого создается редактор</param>
        /// <param name="value">Значение Параметра программы для добовления</param>
        private static void AddGsNbWorkModeParValueInParam(Parameter param, IGsmValue value)
        {
            List<string> tmpCb_type = new List<string>();
            List<string> tmpLb_type = new List<string>();
            // Entries are found by ValuableIndex here, not by position, and the device bit is
            // ValuableIndex - 1. A missing ValuableIndex makes First throw while the editors are
            // being built.
            var bits = (((value as GsmValueBitField).BitValues.OrderBy(x => x.ValuableIndex))).ToList();
            // Combo position 0 shows the name of the entry with the lowest ValuableIndex and
            // stands for mode 0, the Nothing case.
            tmpCb_type.Add(bits.First().Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
            // Combo positions 1 to 3 map to ValuableIndex 7, 1 and 4, that is, device bits 6, 0
            // and 3.
            foreach (var index in _indexInEditorAndIndexInParamGsNbWorkModeCB.OrderBy(x => x.Key))
                tmpCb_type.Add(bits.First(x => x.ValuableIndex == index.Value).Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
            // List positions 0 to 4 map to ValuableIndex 5, 2, 3, 6 and 9, that is, device bits 4,
            // 1, 2, 5 and 8. The Gs field thus uses bit 8 and is read as a ushort.
            foreach (var index in _indexInEditorAndIndexInParamGsNbWorkModeLB.OrderBy(x => x.Key))
                tmpLb_type.Add(bits.First(x => x.ValuableIndex == index.Value).Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
            ParameterValue valWork = new ParameterValue(null);
            ParameterValue valAdd = new ParameterValue(null);

            value.ValueUpdated = a =>
            {
                if (a is int && Convert.ToInt32(a) == Int32.MinValue)
                {
                    param.ExecState = ParameterExecutionState.IsError;
                    return;
                }
                // Convert.ToUInt16 throws OverflowException for reads outside 0 to 65535.
                ushort curVal = Convert.ToUInt16(a);
                // This uses the same priority as the NB-IoT variant, without a Nidd case: Client
                // (bit 6), then Server (bit 3), then ClientDalnovo (bit 0), otherwise Nothing.
                if (curVal.IsBitSet(6))
                {
                    // For a read of 321 (bits 0, 6 and 8), the Client branch wins, and
                    // SetDefaultBits selects list index 4 for bit 8.
                    valWork.Value = 1;
                    var tmpList1 = new List<object> { };
                    SetDefaultBits(curVal, tmpList1);
                    valAdd.Value = tmpList1.Order().ToArray();
                    // Every branch sets ExecState itself. Together the four conditions cover all
                    // inputs, so each successful read marks the parameter NotExecuted.
                    param.ExecState = ParameterExecutionState.NotExecuted;
                }

                else if (curVal.IsBitSet(3))
                {
                    valWork.Value = 3;
                    var tmpList2 = new List<object> { };
                    SetDefaultBits(curVal, tmpList2);
                    valAdd.Value = tmpList2.Order().ToArray();
                    param.ExecState = ParameterExecutionState.NotExecuted;
                }
                else if (curVal.IsBitSet(0) && !curVal.IsBitSet(6))
                {
                    valWork.Value = 2;
                    var tmpList3 = new List<object> { };
                    SetDefaultBits(curVal, tmpList3);
                    valAdd.Value = tmpList3.Order().ToArray();
                    param.ExecState = ParameterExecutionState.NotExecuted;
                }
                else if (!curVal.IsBitSet(0) && !curVal.IsBitSet(6) && !curVal.IsBitSet(3))
                {
                    valWork.Value = 0;
                    var tmpList4 = new List<object> { };
                    SetDefaultBits(curVal, tmpList4);
                    valAdd.Value = tmpList4.Order().ToArray();
                    param.ExecState = ParameterExecutionState.NotExecuted;
                }


            };
            valWork.ValueUpdated = (arg, changedValue) =>
            {
                int outVal = 0;
                if (Convert.ToInt32(changedValue.Value) != (int)ModeIndex.Nothing)
                {
                    // The device bit is the dictionary value minus 1: Client sets bit 6 (64),
                    // ClientDalnovo bit 0 and Server bit 3. In this handler Client also sets bit 0,
                    // giving 65.
                    if (Convert.ToInt32(changedValue.Value) == 1)
                    {
                        outVal |= Convert.ToUInt16(Math.Pow(2, _indexInEditorAndIndexInParamGsNbWorkModeCB[Convert.ToInt32(changedValue.Value)] - 1));
                        outVal |= 1;
                    }
                    else
                        outVal |= Convert.ToUInt16(Math.Pow(2, _indexInEditorAndIndexInParamGsNbWorkModeCB[Convert.ToInt32(changedValue.Value)] - 1));
                }
                // Same list rebuild as the NB-IoT handler but with bit ValuableIndex - 1: index 0
                // gives 16, 1 gives 2, 2 gives 4, 3 gives 32 and 4 gives 256. Server with [0, 4]
                // therefore yields 8 | 16 | 256 = 280.
                foreach (var changedBit in (valAdd.Value as Array))
                {
                    outVal |= Convert.ToUInt16(Math.Pow(2, _indexInEditorAndIndexInParamGsNbWorkModeLB[Convert.ToInt32(changedBit)] - 1));
                }
                value.Value = (int)outVal;
                param.ExecState = ParameterExecutionState.NotExecuted;
            };
            valAdd.ValueUpdated = (arg, changedValue) =>
            {
                int outVal = 0;
                if (Convert.ToInt32(valWork.Value) != (int)ModeIndex.Nothing)
                {
                    outVal |= Convert.ToUInt16(Math.Pow(2, _indexInEditorAndIndexInParamGsNbWorkModeCB[Convert.ToInt32(valWork.Value)] - 1));
                    // List-box edits read the mode from valWork and add bit 0 for Client just as
                    // the combo handler does, so both paths encode Client as 64 | 1 = 65.
                    if (Convert.ToInt32(valWork.Value) == 1) { outVal |= 1; }
                }
                foreach (var changedBit in (changedValue.Value as Array))
                {
                    outVal |= Convert.ToUInt16(Math.Pow(2, _indexInEditorAndIndexInParamGsNbWorkModeLB[Convert.ToInt32(changedBit)] - 1));
                }
                value.Value = (int)outVal;
                param.ExecState = ParameterExecutionState.NotExecuted;
            };
            valWork.Editor = Editor.CreateCommonComboBox(tmpCb_type.ToArray());
            valAdd.Editor = Editor.CreateCommonListBox(tmpLb_type.ToArray());

            // Seeds both editors from the current model value, then resets ExecState to Normal
            // after the callback has set NotExecuted.
            value.ValueUpdated(value.Value);
            param.ExecState = ParameterExecutionState.Normal;
            param.Values.Add(valWork);
            param.Values.Add(valAdd);
        }

        /// <summary>
        /// Метод для вычитвания данных из поля для наборов мод функционирования NB-IoT
        /// </summary>
        /// <param name="val">Значения нужного поля модема</param>
        /// <param name="tmp">Список для необходимых индексов в перечисленияX</param>
        private static void SetDefaultBits(byte val, List<object> tmp)
        {
            // Tests bits 1, 2, 5 and 4 and turns each set bit into its list-box key by searching
            // the list dictionary for that bit. A byte of 18 (bits 1 and 4) adds keys 1 and then
            // 0, which the callers sort.
            int[] t = { 1, 2, 5, 4 };
            tmp.AddRange(t.Where(bit => val.IsBitSet(bit)).Select(bit => _indexInEditorAndIndexInParamNbWorkModeLB.First(x => x.Value == bit).Key).ToList().Cast<object>());
        }

        private static void SetDefaultBits(ushort val, List<object> tmp)
        {
            // The ushort variant searches the Gs list dictionary with its values shifted down by
            // one, so bit 8 becomes key 4 and bit 4 becomes key 0.
            int[] t = { 4, 1, 2, 5, 8 };
            tmp.AddRange(t.Where(bit => val.IsBitSet(bit)).Select(bit => _indexInEditorAndIndexInParamGsNbWorkModeLB.First(x => x.Value-1 == bit).Key).ToList().Cast<object>());
        }

        /// <summary>
        /// Метод помечаюший групп параметров которые нужно отправить на гсм модем
        /// </summary>
        private static void StatePropAllwaysTrue(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "State")
            {
                var par = sender as Parameter;
                if (par is not null)
                {
                    if (par.GroupObj is GroupExt groupObj)
                        try
                        {
                            var parm = groupObj.Node.GetGsmModel(groupObj.Node.CurrentModuleType).GetParametrs()
                            .FirstOrDefault(y => y.Title.Values.Contains(par.Caption));
                            if (parm is null)
                            {
                                return;
                            }

                            if (parm.Symbol == "ceGSMCtrl_MODE")
                            {
                                return;
                            }

                            parm.Send = true;
                            par.State = ParameterState.Highlight;
                        }
                        catch (Exception ex)
                        {

                        }
                }
            }
        }

        /// <summary>
        /// Метод помечающий параметр статусом, когда его изменили юзера
        /// </summary>
        private static void StatePropSendChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to State changes of a Parameter whose group is a GroupExt. The model
            // parameter is looked up by Symbol among those of the node's current module type.
            if (e.PropertyName == "State")
            {
                var par = sender as Parameter;
                if (par is not null)
                {
                    // Exceptions from the model lookup are swallowed, so a failed lookup leaves
                    // Send as it was.
                    if (par.GroupObj is GroupExt groupObj)
                        try
                        {

                            // Normal clears Send, while Highlight and Illegal set it, and any
                            // other state leaves Send unchanged. Only the first model parameter
                            // with that Symbol is updated.
                            switch (par.State)
                            {
                                case ParameterState.Normal:
                                    var parm = groupObj.Node.GetGsmModel(groupObj.Node.CurrentModuleType).GetParametrs()
                                        .FirstOrDefault(y => y.Symbol == par.Symbol);
                                    if (parm is not null)
                                    {
                                        parm.Send = false;
                                    }
                                    break;
                                case ParameterState.Highlight:
                                    var parmc = groupObj.Node.GetGsmModel(groupObj.Node.CurrentModuleType).GetParametrs()
                                        .FirstOrDefault(y => y.Symbol == par.Symbol);
                                    if (parmc is not null)
                                    {
                                        parmc.Send = true;
                                    }

                                    break;
                                case ParameterState.Illegal:
                                    var parml = groupObj.Node.GetGsmModel(groupObj.Node.CurrentModuleType).GetParametrs()
                                        .FirstOrDefault(y => y.Symbol == par.Symbol);
                                    if (parml is not null)
                                    {
                                        parml.Send = true;
                                    }
                                    break;
                            }

                        }
                        catch (Exception ex)
                        {

                        }
                }
            }
        }

    }
}
