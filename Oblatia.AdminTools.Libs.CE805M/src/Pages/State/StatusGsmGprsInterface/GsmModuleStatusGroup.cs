/*
 * Reads one status record from the device and shows it as a read-only group of labelled values.
 * The constructor builds the group and keeps a field for each parameter it adds, so Exchange can
 * fill them later without looking them up. Exchange asks ExecuteAsync for the typed record.
 * ExecuteAsync also sets the execution state of every parameter in the group. Exchange then
 * formats each field of the record into the first value slot of its parameter. If the read throws,
 * nothing is written, so values from an earlier exchange stay in place.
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

public class GsmModuleStatusGroup : GroupWrapperBase
{
    /// <summary>
    /// Each field is assigned inside the constructor's collection initializer, so it is the same
    /// object held in group.Parameters and writes through it show in the group.
    /// </summary>
    private Parameter _GprsConnectionStatusParameter;
    private Parameter _GprsLastConnectDateTimeParameter;
    private Parameter _GprsLastDisconnectDateTimeParameter;
    private Parameter _GprsLastReconnectDateTimeParameter;
    private Parameter _GsmModuleImeiParameter;
    private Parameter _NetworkOperationModeParameter;
    private Parameter _IpAddressParameter;
    private Parameter _GsmModuleVersionParameter;
    private Parameter _GsmLastReinitDateTimeParameter;
    private Parameter _ServerCheckResultParameter;
    private Parameter _LastServerConnectionCheckDateTimeParameter;
    private Parameter _DalnoVoConnectionStateParameter;
    private Parameter _DalnoVoConnectionStatusChangeDateTimeParameter;
    private Parameter _CsdConnectionStateParameter;
    private Parameter _CsdConnectionStatusChangeDateTimeParameter;
    private Parameter _InterfaceParametersParameter;
    public GsmModuleStatusGroup(Runtime runtime)
    {
      _runtime = runtime;
      // Assigning the field inside each initializer entry both adds the parameter and keeps a
      // reference to it. The list order here is the order the parameters have in group.Parameters.
      group = new Group()
      {
        Caption = Main.GetString("GsmModuleStatusGroup"),
        Symbol = "GsmGprsInterfaceStatusPage_GsmModuleStatusGroup",
        Editable = false,
        CheckBoxShow = false,
        Parameters = new ()
        {
          (_GsmModuleImeiParameter = new ReadParameter("GsmModuleImei")),
          (_GsmModuleVersionParameter = new ReadParameter("GsmModuleVersion")),
          (_NetworkOperationModeParameter = new ReadParameter("NetworkOperationMode")),
          (_GprsConnectionStatusParameter = new ReadParameter("GprsConnectionStatus")),
          (_IpAddressParameter = new ReadParameter("IpAddress")),
          (_GprsLastConnectDateTimeParameter = new ReadParameter("GprsLastConnectDateTime")),
          (_GprsLastDisconnectDateTimeParameter = new ReadParameter("GprsLastDisconnectDateTime")),
          (_GprsLastReconnectDateTimeParameter = new ReadParameter("GprsLastReconnectDateTime")),
          (_GsmLastReinitDateTimeParameter = new ReadParameter("GsmLastReinitDateTime")),
          (_ServerCheckResultParameter = new ReadParameter("ServerCheckResult")),
          (_LastServerConnectionCheckDateTimeParameter = new ReadParameter("LastServerConnectionCheckDateTime")),
          (_DalnoVoConnectionStateParameter = new ReadParameter("DalnoVoConnectionState")),
          (_DalnoVoConnectionStatusChangeDateTimeParameter = new ReadParameter("DalnoVoConnectionStatusChangeDateTime")),
          (_CsdConnectionStateParameter = new ReadParameter("CsdConnectionState")),
          (_CsdConnectionStatusChangeDateTimeParameter = new ReadParameter("CsdConnectionStatusChangeDateTime")),
          (_InterfaceParametersParameter = new ReadParameter("InterfaceParameters"))
        }
      };
    }

    /// <summary>
    /// Runs one device read. Every write below indexes Values[0], so each ReadParameter must have
    /// at least one value slot.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
      var GpsStatusV4_10 = await ExecuteAsync<Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.GpsStatusV4_11.GpsStatusV4_11>(context, ct, "ReadGpsStatusV4_11");

      // The boolean picks a localization key: true shows the text for "Enabled" and false the text
      // for "Disabled".
      _GprsConnectionStatusParameter.Values[0].Value = Main.GetString(GpsStatusV4_10.GprsConnectionStatus
        ? "Enabled"
        : "Disabled");
      _GprsLastConnectDateTimeParameter.Values[0].Value =
        UserDataHelper.FormatDateTime(GpsStatusV4_10.GprsLastConnectDateTime);
      _GprsLastDisconnectDateTimeParameter.Values[0].Value =
        UserDataHelper.FormatDateTime(GpsStatusV4_10.GprsLastDisconnectDateTime);
      _GprsLastReconnectDateTimeParameter.Values[0].Value =
        UserDataHelper.FormatDateTime(GpsStatusV4_10.GprsLastReconnectDateTime);
      _GsmModuleImeiParameter.Values[0].Value = GpsStatusV4_10.GsmModuleImei;
      _NetworkOperationModeParameter.Values[0].Value = GpsStatusV4_10.NetworkOperationMode;
      _IpAddressParameter.Values[0].Value = string.Join(".", GpsStatusV4_10.IpAddress);
      _GsmModuleVersionParameter.Values[0].Value = GpsStatusV4_10.GsmModuleVersion;
      _GsmLastReinitDateTimeParameter.Values[0].Value =
        UserDataHelper.FormatDateTime(GpsStatusV4_10.GsmLastReinitDateTime);
      // The ToString text of the value is used as the localization key, here and for the two
      // connection states below.
      _ServerCheckResultParameter.Values[0].Value = Main.GetString(GpsStatusV4_10.ServerCheckResult.ToString());
      _LastServerConnectionCheckDateTimeParameter.Values[0].Value =
        UserDataHelper.FormatDateTime(GpsStatusV4_10.LastServerConnectionCheckDateTime);
      _DalnoVoConnectionStateParameter.Values[0].Value =
        Main.GetString(GpsStatusV4_10.DalnoVoConnectionState.ToString());
      _DalnoVoConnectionStatusChangeDateTimeParameter.Values[0].Value =
        UserDataHelper.FormatDateTime(GpsStatusV4_10.DalnoVoConnectionStatusChangeDateTime);
      _CsdConnectionStateParameter.Values[0].Value = Main.GetString(GpsStatusV4_10.CsdConnectionState.ToString());
      _CsdConnectionStatusChangeDateTimeParameter.Values[0].Value =
        UserDataHelper.FormatDateTime(GpsStatusV4_10.CsdConnectionStatusChangeDateTime);
      // Baud rate and byte format share one value, separated by a space: a baud rate of 9600 gives
      // "9600 " followed by the byte format text.
      _InterfaceParametersParameter.Values[0].Value = $"{GpsStatusV4_10.GsmInterfaceBaudRate} {GpsStatusV4_10.ByteFormat}";
    }
    /// <summary>
    /// Invokes a device command by name and returns its typed result, updating the execution state
    /// of the group on the way.
    /// </summary>
    async Task<T> ExecuteAsync<T>(PageExchangeContext context, CancellationToken ct, string method)
    {
      try
      {
        // The session is cast to IDeviceCommandInvoker, and the Task<T> it returns is awaited for
        // the record. Every parameter is marked Valid before Exchange writes any value.
        T resp = await ((IDeviceCommandInvoker)context.Session).Invoke<Task<T>>(method, ct);
        foreach (Parameter parameter in group.Parameters)
          parameter.ExecState = ParameterExecutionState.Valid;
        return resp;
      }
      catch (TimeoutException)
      {
        // A timeout is rethrown with a localized message chosen by the channel state. Connected
        // means the device did not answer; any other state, or a null channel, means no
        // connection. Parameter states are not changed on this path.
        throw new TimeoutException(context.Session.Channel?.ConnectionState == ConnectionStates.Connected
          ? Main.GetString("Error_DeviceNotResponding")
          : Main.GetString("Error_ConnectionNotEstablished"));
      }
      catch (Exception ex)
      {
        // Any other error marks every parameter Failed, then rethrows the inner exception when
        // there is one, otherwise the caught exception.
        foreach (Parameter parameter in group.Parameters)
          parameter.ExecState = ParameterExecutionState.Failed;
        throw ex.InnerException ?? ex;
      }
    }
  }
