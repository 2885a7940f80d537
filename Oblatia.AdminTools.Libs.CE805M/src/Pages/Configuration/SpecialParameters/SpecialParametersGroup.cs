/*
 * Exposes eleven device settings as individual read-write parameters and exchanges those the user
 * has marked. Exchange walks the parameters in list order, awaiting one call at a time, and acts
 * only on those in the Request state. Each symbol is matched to a pair of device command names and
 * a value type. ExchangeHelpers.TypeExchange receives these together with the parameter, context
 * and cancellation token. Whatever it returns becomes the parameter's displayed value.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.SpecialParameters;

public class SpecialParametersGroup : GroupWrapperBase
{
    /// <summary>
    /// Each parameter's symbol doubles as its key in Exchange, so a new entry here needs a matching
    /// case there or its value is set to null.
    /// </summary>
    public SpecialParametersGroup(Runtime runtime)
    {
        _runtime = runtime;
        group = new Group
        {
            Caption = Main.GetString("SpecialParametersGroup"),
            Symbol = "SpecialParametersPage_SpecialParametersGroup",
            Parameters = new ObservableCollection<Parameter>()
            {
                //REG_CONCURRENT_COLLECTION
                new ReadWriteParameter(
                    "REG_CONCURRENT_COLLECTION",
                    Editor.CreateCheckbox()
                ),
                
                //CEAR_MAX_PACKET_S
                new ReadWriteParameter(
                    "CEAR_MAX_PACKET_S",
                    Editor.CreateCommonNumberEditorIntValue(0, 600)
                ),
                
                //CEAR_ADDR_ORIGIN_CONTROL
                new ReadWriteParameter(
                    "CEAR_ADDR_ORIGIN_CONTROL",
                    Editor.CreateCheckbox()
                ),
                
                new ReadWriteParameter(
                    "CEAR_METERS_EXCHANGE_BAN",
                    Editor.CreateCommonNumberEditorIntValue(0, 65535)
                ),
                
                new ReadWriteParameter(
                    "CEAR_LOAD_PROF_INTER_CTRL",
                    Editor.CreateCommonNumberEditorIntValue(0, 255)
                ),
                
                new ReadWriteParameter(
                    "CEAR_REL_ST_RD_ARC",
                    Editor.CreateCheckbox()
                ),

                //CEAR_BATT_EVENTS_FILT
                new ReadWriteParameter(
                    "CEAR_BATT_EVENTS_FILT",
                    Editor.CreateCheckbox()
                ),
                
                new ReadWriteParameter(
                    "CEAR_RD_TOT_ARC",
                    Editor.CreateCheckbox()
                ),
                
                new ReadWriteParameter(
                    "CEAR_POW_RD_ARC",
                    Editor.CreateCheckbox()
                ),
                
                new ReadWriteParameter(
                    "CEAR_MWDIS_SNS_CONTROL",
                    Editor.CreateCheckbox()
                ),
        
                new ReadWriteParameter(
                    "REG_MAX_NUMBERS_METERS",
                    Editor.CreateCommonNumberEditorIntValue(1, 4000)
                )
            }
        };
    }

    /// <summary>
    /// Parameters are handled one after another, so an exception from one TypeExchange call stops
    /// the loop and later parameters in the list are not processed in that pass.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        foreach (var parameter in group.Parameters)
        {
            switch (parameter.State)
            {
                //Если параметр представляет запрос на запись
                case ParameterState.Request:
                    // Starts as null, so a symbol without a case yields null as the result.
                    object? parameterVal = null;

                    switch (parameter.Symbol)
                    {
                        case "REG_CONCURRENT_COLLECTION":
                            // The first name is the write command and the second the read command;
                            // the type argument follows the editor, with bool used for every
                            // checkbox parameter.
                            parameterVal = await ExchangeHelpers.TypeExchange<bool>(["WriteConcurrentCollection", "ReadConcurrentCollection"], parameter, context, ct);
                            break;

                        case "CEAR_MAX_PACKET_S":
                            // ushort covers the 0 to 600 editor range. The same type serves the 0
                            // to 65535 exchange ban and the 1 to 4000 meter count below, while the
                            // 0 to 255 load-profile control uses byte.
                            parameterVal = await ExchangeHelpers.TypeExchange<ushort>(["WriteMaxPacket", "ReadMaxPacket"], parameter, context, ct);
                            break;
                        case "CEAR_ADDR_ORIGIN_CONTROL":
                            parameterVal = await ExchangeHelpers.TypeExchange<bool>(["WriteAddrOriginControl", "ReadAddrOriginControl"], parameter, context, ct);
                            break;

                        case "CEAR_METERS_EXCHANGE_BAN":
                            parameterVal = await ExchangeHelpers.TypeExchange<ushort>(["WriteMetersExchangeBan", "ReadMetersExchangeBan"], parameter, context, ct);
                            break;
                        
                        case "CEAR_LOAD_PROF_INTER_CTRL":
                            parameterVal = await ExchangeHelpers.TypeExchange<byte>(["WriteLoadProfInterCtrl", "ReadLoadProfInterCtrl"], parameter, context, ct);
                            break;

                        case "CEAR_REL_ST_RD_ARC":
                            parameterVal = await ExchangeHelpers.TypeExchange<bool>(["WriteRelStRdArc", "ReadRelStRdArc"], parameter, context, ct);
                            break;

                        case "CEAR_BATT_EVENTS_FILT":
                            parameterVal = await ExchangeHelpers.TypeExchange<bool>(["WriteBattEventsFilt", "ReadBattEventsFilt"], parameter, context, ct);
                            break;
                        
                        case "CEAR_RD_TOT_ARC":
                            parameterVal = await ExchangeHelpers.TypeExchange<bool>(["WriteRdTotArc", "ReadRdTotArc"], parameter, context, ct);
                            break;

                        case "CEAR_POW_RD_ARC":
                            parameterVal = await ExchangeHelpers.TypeExchange<bool>(["WritePowRdArc", "ReadPowRdArc"], parameter, context, ct);
                            break;

                        case "CEAR_MWDIS_SNS_CONTROL":
                            parameterVal = await ExchangeHelpers.TypeExchange<bool>(["WriteMwdisSnsControl", "ReadMwdisSnsControl"], parameter, context, ct);
                            break;

                        case "REG_MAX_NUMBERS_METERS":
                            parameterVal = await ExchangeHelpers.TypeExchange<ushort>(["WriteMaxMetersNumber", "ReadMaxMetersNumber"], parameter, context, ct);
                            break;

                        default: break;     //Некорректные параметры
                    }

                    // Overwrites the displayed value with the exchange result; for an unmatched
                    // symbol this sets it to null.
                    parameter.Values[0].Value = parameterVal;
                    break;

                // Parameters in any other state, including Appeal, are skipped; this group has no
                // separate read branch.
                default:
                    break;
            }
        }
    }
}
