/*
 * Reads the network registration status from the device and shows it, with the time it was fixed,
 * as a read-only group of two values. It follows the pattern of the GSM module group. The
 * constructor keeps a field for each parameter it adds. Exchange fills those fields from the
 * record that ExecuteAsync returns, after ExecuteAsync has set the execution state of every
 * parameter.
 */
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Cloud.Primitives;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.State.StatusGsmGprsInterface;

public class RegistrationStatusGroup : GroupWrapperBase
{
    private Parameter _NetworkRegStatusParameter;
    private Parameter _StatusFixDateTimeParameter;
    public RegistrationStatusGroup(Runtime runtime)
    {
      _runtime = runtime;
      group = new Group()
      {
        Caption = Main.GetString("RegistrationStatusGroup"),
        Symbol = "GsmGprsInterfaceStatusPage_RegistrationStatusGroup",
        Editable = false,
        CheckBoxShow = false,
        Parameters = new ()
        {
          (_StatusFixDateTimeParameter = new ReadParameter("DateTime")),
          (_NetworkRegStatusParameter = new ReadParameter("NetworkRegStatus"))
        }
      };
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {

      var GsmSignalQualityStatus = await ExecuteAsync<Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.NetworkRegistrationStatus.NetworkRegistrationStatus>(context, ct, "ReadNetworkRegistrationStatus");

      // The ToString text of the status is looked up as a localization key, and the date is
      // formatted by UserDataHelper.
      _NetworkRegStatusParameter.Values[0].Value =
        Main.GetString(GsmSignalQualityStatus.NetworkRegStatus.ToString());
      _StatusFixDateTimeParameter.Values[0].Value =
        UserDataHelper.FormatDateTime(GsmSignalQualityStatus.StatusFixDateTime);
    }

    /// <summary>
    /// On success both parameters are marked Valid. A timeout gets a message chosen by connection
    /// state. Other errors mark both Failed and rethrow the inner exception if there is one.
    /// </summary>
    async Task<T> ExecuteAsync<T>(PageExchangeContext context, CancellationToken ct, string method)
    {
      try
      {
        T resp = await ((IDeviceCommandInvoker)context.Session).Invoke<Task<T>>(method, ct);
        foreach (Parameter parameter in group.Parameters)
          parameter.ExecState = ParameterExecutionState.Valid;
        return resp;
      }
      catch (TimeoutException)
      {
        throw new TimeoutException(context.Session.Channel?.ConnectionState == ConnectionStates.Connected
          ? Main.GetString("Error_DeviceNotResponding")
          : Main.GetString("Error_ConnectionNotEstablished"));
      }
      catch (Exception ex)
      {
        foreach (Parameter parameter in group.Parameters)
          parameter.ExecState = ParameterExecutionState.Failed;
        throw ex.InnerException ?? ex;
      }
    }
  }
