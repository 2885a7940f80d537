/*
 * Handles two checkbox settings as separate read-write parameters, following the same
 * per-parameter pattern as SpecialParametersGroup. Only parameters in the Request state are
 * exchanged, each through ExchangeHelpers.TypeExchange<bool> with a write and a read command name,
 * and the result replaces the parameter's value.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.SpecialParameters;

public class SpecialParametersMDIGroup : GroupWrapperBase
{
    public SpecialParametersMDIGroup(Runtime runtime)
    {
        _runtime = runtime;
        group = new Group
        {
            Caption = Main.GetString("SpecialParametersMDIGroup"),
            Symbol = "SpecialParametersPage_SpecialParametersMDIGroup",
            Parameters = new ObservableCollection<Parameter>()
            {
                new ReadWriteParameter(
                    "CEAR_CHANGE_DATE_PERM",
                    Editor.CreateCheckbox()
                ),
                
                new ReadWriteParameter(
                    "CEAR_REL_CONF_CONTROL",
                    Editor.CreateCheckbox()
                )
            }
        };
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        foreach (var parameter in group.Parameters)
        {
            switch (parameter.State)
            {
                /*Если параметр представляет запрос на запись*/
                case ParameterState.Request:
                    // Left null when the symbol has no case, so an unknown parameter ends up with
                    // a null value.
                    object? parameterVal = null;

                    switch (parameter.Symbol)
                    {
                        /*Указатель на разрешение изменения даты*/
                        case "CEAR_CHANGE_DATE_PERM":
                            parameterVal = await ExchangeHelpers.TypeExchange<bool>(["WriteChangeDatePerm", "ReadChangeDatePerm"], parameter, context, ct);
                            break;
                        /*Указатель на доступность реле на абонентском интерфейсе изменения его конфигурации*/
                        case "CEAR_REL_CONF_CONTROL":
                            parameterVal = await ExchangeHelpers.TypeExchange<bool>(["WriteRelConfControl", "ReadRelConfControl"], parameter, context, ct);
                            break;

                        default: break;     //Некорректные параметры
                    }

                    // Values[0] must exist for each parameter, because the result is stored there
                    // whether or not the symbol matched.
                    parameter.Values[0].Value = parameterVal;
                    break;

                default:
                    break;
            }
        }
    }
}
