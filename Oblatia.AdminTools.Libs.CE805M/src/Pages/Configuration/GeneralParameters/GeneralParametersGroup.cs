/*
 * Presents seven general device registers as editable parameters and exchanges each one with the
 * device through its own pair of driver commands. Exchange walks the group, handles only
 * parameters in the ReadMultiple state, and picks a routine by the parameter's symbol, passing the
 * write command first and the read command second. The routines choose between the two by the
 * context's action type, and their result becomes the parameter's first value. Two local routines
 * translate between combo box indices and enum values: one through a fixed two-entry table, one
 * generically through the enum's names.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.DirectAccess;
using ICE805M = Oblatia.Hes.Exchanger.Driver.CE805M.BiSyncCe805M;
namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.GeneralParameters;

public class GeneralParametersGroup : GroupWrapperBase
{
    #region Класс GeneralParametersGroup.

    /// <summary>
    /// Names of DirectAccess ordered by value, giving command at index 0 and commandAndTcp at index
    /// 1; these positions line up with _directInterfaceAccessesFiltered.
    /// </summary>
    private static readonly string[] DirectAccessValue = Enum.GetNames<DirectAccess>();

    /// <summary>
    /// Serves as the localized combo box source and, unlocalized, as the table that turns a
    /// returned enum name back into an index.
    /// </summary>
    private static readonly string[] PriorityInterfaceValue = Enum.GetNames<InterfacesPriorityEnum>();

    public enum DirectAccess : byte
    {
        command = 0,
        commandAndTcp = 9,
    }

    /// <summary>
    /// Editors restrict input: object and device identifiers up to 20 characters, device address 1
    /// to 254, session timeout 5 to 1275, time difference 0 to 255, and two combo boxes built from
    /// localized enum names.
    /// </summary>
    public GeneralParametersGroup(Hes.Exchanger.Core.Abstractions.Runtime runtime)
    {
        _runtime = runtime;

        group = new Group()
        {
            Caption =  Main.GetString("GeneralParametersGroup"),
            Symbol = "ConfigurationPage_GeneralParametersGroup",
            Parameters = new ObservableCollection<Parameter>
            {
                new ReadWriteParameter("REG_OBJECT_ID",
	                editor:Editor.CreateCommonTextEditor(minLengthText: 0, maxLengthText: 20)),
                    new ReadWriteParameter("REG_USPD_ID", editor: Editor.CreateCommonTextEditor(0, 20)),
                    new ReadWriteParameter("REG_USPD_ADDR", editor: Editor.CreateCommonNumberEditorIntValue(1, 254)),
                    new ReadWriteParameter("REG_SESSION_TIMEOUT",
                        editor: Editor.CreateCommonNumberEditorIntValue(5, 1275)),
                    new ReadWriteParameter("REG_DIRECT_ACCESS",
                        editor: Editor.CreateCommonComboBox(LocalizeHelper.LocalizeStrings(DirectAccessValue))),
                    new ReadWriteParameter("REG_MWDI_MAX_TIME_DIFF",
                        editor: Editor.CreateCommonNumberEditorIntValue(0, 255)),
                    new ReadWriteParameter("REG_PRIORITY_INTERFACE",
                        editor: Editor.CreateCommonComboBox(LocalizeHelper.LocalizeStrings(PriorityInterfaceValue)))
            }
        };
    }

    /// <summary>
    /// Maps the direct access combo index to the driver value: index 0 is Disabled and index 1 is
    /// CommandAndTcp; returned values not in this table map to -1.
    /// </summary>
    private static readonly DirectInterfaceAccess[] _directInterfaceAccessesFiltered = [DirectInterfaceAccess.Disabled, DirectInterfaceAccess.CommandAndTcp];

    
    
    
    #region ExchangeCustomMethods
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        // Parameters in any other state are skipped, and a symbol without a case throws, which
        // ends the loop for the parameters after it.
        foreach (var parameter in group.Parameters)
            if (parameter.State == ParameterState.ReadMultiple)
            {
                object readValue = null;
                switch (parameter.Symbol)
                {
                    case "REG_OBJECT_ID":
                        readValue = await ExchangeHelpers.TypeExchange<string>(new[]
                        {
                            nameof(ICE805M.WriteObjectId),
                            nameof(ICE805M.ReadObjectId)
                        }, parameter, context, ct);
                        break;
                    case "REG_USPD_ID":
                        readValue = await ExchangeHelpers.TypeExchange<string>(new[]
                        {
                            nameof(ICE805M.WriteUspdId), nameof(ICE805M.ReadUspdId)
                        }, parameter, context, ct);
                        break;
                    case "REG_USPD_ADDR":
                        readValue = await ExchangeHelpers.TypeExchange<byte>(new[]
                        {
                            nameof(ICE805M.WriteUspdAddr), nameof(ICE805M.ReadUspdAddr)
                        }, parameter, context, ct);
                        break;
                    case "REG_SESSION_TIMEOUT":
                        readValue = await ExchangeHelpers.TypeExchange<ushort>(new[]
                        {
                            nameof(ICE805M.WriteSessionTimeout),
                            nameof(ICE805M.ReadSessionTimeout)
                        }, parameter, context, ct);
                        break;
                    case "REG_DIRECT_ACCESS":
                        readValue = await REG_DIRECT_ACCESS_Exchange(new[]
                        {
                            nameof(ICE805M.WriteDirectAccess),
                            nameof(ICE805M.ReadDirectAccess)
                        }, parameter, context, ct);
                        break;
                    case "REG_MWDI_MAX_TIME_DIFF":
                        readValue = await ExchangeHelpers.TypeExchange<byte>(new[]
                        {
                            nameof(ICE805M.WriteMwdiMaxTimeDiff),
                            nameof(ICE805M.ReadMwdiMaxTimeDiff)
                        }, parameter, context, ct);

                        break;
                    case "REG_PRIORITY_INTERFACE":
                        readValue = await ByteTypesForComboBoxExchange<InterfacesPriorityEnum>(new[]
                        {
                             nameof(ICE805M.WriteInterfacesPriority), nameof(ICE805M.ReadInterfacesPriority)
                        },PriorityInterfaceValue, parameter, context, ct);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(
                            string.Format(Main.GetString("ParameterNotImplemented"),
                                parameter.Caption), new AtException(MessageType.Error));
                }

                // The routine's return value replaces the parameter's first value; for the two
                // combo routines this is an index, not the enum value.
                parameter.Values[0].Value = readValue;
            }
    }

    /// <summary>
    /// Translates between the combo index and DirectInterfaceAccess. On write, the stored value is
    /// converted to an int, with null giving 0, and used as a position in
    /// _directInterfaceAccessesFiltered, so 1 sends WriteDirectAccess with CommandAndTcp; an index
    /// outside 0 to 1 throws before anything is sent. On read only the token is passed. Either way
    /// the driver's returned value is looked up in the same table, so CommandAndTcp comes back as
    /// 1.
    /// </summary>
    static async Task<int> REG_DIRECT_ACCESS_Exchange(string[] commands, Parameter tableParameter, PageExchangeContext context, CancellationToken ct)
    {
        string command;
        object[] param;
        if (context.DeviceActionType == DeviceActionType.Write)
        {
            //проверка конвертации
            int index = Convert.ToInt32(tableParameter.Values[0].Value);

            //т.к. список в команде, исключим не нужные
            DirectInterfaceAccess typeValue = _directInterfaceAccessesFiltered[index];

            command = commands[0];
            param = [typeValue, ct];
        }
        else
        {
            command = commands[1];
            param = [ct];
        }

        var writeDirectAccess = await tableParameter.ExecuteAsync<DirectInterfaceAccess>(context, command, param);

        return Array.IndexOf(_directInterfaceAccessesFiltered, writeDirectAccess);
    }
    
    /// <summary>
    ///     Обработка типа byte из enum в ComboBox, чтоб не писать
    /// логику переключателя в контроллерах.
    /// </summary>
    static async Task<int> ByteTypesForComboBoxExchange<TEnum>(string[] commands, string[] comboBoxValues, Parameter tableParameter, PageExchangeContext context, CancellationToken ct) where TEnum : struct, Enum
    {
        // Same index-to-enum pattern for any enum: on write, UserDataHelper.ParseEnumByIndex turns
        // the index into a TEnum value. The result is then matched by name against comboBoxValues,
        // so these must be TEnum's names in the order of the combo box items.
        string command;
        object[] param;
        if (context.DeviceActionType == DeviceActionType.Write)
        {
            //проверка конвертации
            int index = Convert.ToInt32(tableParameter.Values[0].Value);
            TEnum typeValue = UserDataHelper.ParseEnumByIndex<TEnum>(index);

            command = commands[0];
            param = [typeValue, ct];
        }
        else
        {
            command = commands[1];
            param = [ct];
        }


        var writeDirectAccess = await tableParameter.ExecuteAsync<TEnum>(context, command, param);

        // A returned value with no named member becomes its number under ToString, matches no
        // entry and gives -1.
        return Array.IndexOf(comboBoxValues, writeDirectAccess.ToString());
    }

    #endregion //ExchangeCustomMethods
    #endregion //Класс GeneralParametersGroup.
}
