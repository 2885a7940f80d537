/*
 * Presents the device's SSH client settings as an editable group of eleven parameters and fills
 * all of them from one device read. The constructor builds the group and keeps a field reference
 * to each parameter as it adds it. Exchange can therefore write straight into each parameter's
 * first value without searching the collection by symbol. Exchange issues the single
 * ReadSshClientParams command, receives an SshClientParameters object and copies each field
 * across. Fields shown in a combo box are stored as the index of the matching entry, not as the
 * raw value, and Exchange takes the same path whatever the context's action type.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.GeneralParameters;

public class ClientSshGroup : GroupWrapperBase
{
    #region Класс ClientSshGroup.

    /// <summary>
    /// Combo box entries for both maximum-duration parameters, as minute counts; the parameter's
    /// value is a position in this array, so a device value of 90 is shown as index 2.
    /// </summary>
    private static readonly string[] MaxDurationValue = ["30", "60", "90", "120"];
    /// <summary>
    /// Names of SshUpdateModeLocalize ordered by value, so index 0 is DontCheck, 1 CheckAndDownload
    /// and 2 CheckDownloadAndInstall; the combo box shows their localized texts, while Exchange
    /// matches device mode names against these raw names.
    /// </summary>
    private static readonly string[] SshUpdateModeValue = Enum.GetNames<SshUpdateModeLocalize>();



    /// <summary>
    /// Used here only through its names; the values 0 to 2 equal each name's position in
    /// SshUpdateModeValue.
    /// </summary>
    private enum SshUpdateModeLocalize
    {
        DontCheck = 0,
        CheckAndDownload = 1,
        CheckDownloadAndInstall = 2,
    }


    /// <summary>
    /// Параметр (ReadWrite) для "IP-адрес"
    /// </summary>
    private Parameter _ipAddressParameter { get; set; }

    /// <summary>
    /// Параметр(ReadWrite) для "Порт сервера"
    /// </summary>
    private Parameter _serverPortParameter { get; set; }

    /// <summary>
    /// Параметр(ReadWrite) для "Порт удаленного сервера"
    /// </summary>
    private Parameter _remoteServerPortParameter { get; set; }

    /// <summary>
    /// Параметр(ReadWrite) для "Имя пользователя SSH"
    /// </summary>
    private Parameter _usernameParameter { get; set; }

    /// <summary>
    /// Параметр(ReadWrite) для "Пароль пользователя SSH"
    /// </summary>
    private Parameter _userPasswordParameter { get; set; }


    /// <summary>
    /// Параметр(ReadWrite) для "Дата окончания отправки логов"
    /// </summary>
    private Parameter _logPostingEndDateParameter { get; set; }

    /// <summary>
    /// Параметр(ReadWrite) для "Время суток для отправки логов"
    /// </summary>

    private Parameter _hourSendingLogsParameter { get; set; }

    /// <summary>
    /// Параметр(ReadWrite) для "Макс. длительность отправки логов"
    /// </summary>
    private Parameter _maxDurationSendingLogsParameter { get; set; }

    /// <summary>
    ///  Параметр(ReadWrite) для "Загрузка новой прошивки"
    /// </summary>
    private Parameter _downloadingFirmwareParameter { get; set; }

    /// <summary>
    /// Параметр(ReadWrite) для "Время суток для проверки новой прошивки"
    /// </summary>
    private Parameter _hourFirmwareCheckingParameter { get; set; }

    /// <summary>
    /// Параметр(ReadWrite) для "Макс. длительность загрузки прошивки"
    /// </summary>
    private Parameter _maxDurationFirmwareDownloadingParameter { get; set; }




    /// <summary>
    /// Each parameter is created inside the collection initializer and assigned to its field in the
    /// same expression, so the field and the collection hold the same object. Editors set the
    /// allowed input: ports 1 to 65535, user name and password up to 32 characters, hours 0 to 23,
    /// and an IP address checked by a validator that reports ErrorIpAddressWrongFormat.
    /// </summary>
    public ClientSshGroup(Hes.Exchanger.Core.Abstractions.Runtime runtime)
    {
        _runtime = runtime;
        group = new Group()
        {
            Caption = Main.GetString("ClientSshGroup"),
            Symbol = "ConfigurationPage_ClientSshGroup",
            Parameters = new ObservableCollection<Parameter>()
            {
                (_ipAddressParameter = new ReadWriteRelationParameterWithIP("CEAR_SSH_CLIENT_PARAMS_IP_ADDRESS","ClientSshGroup",
                    editor: Editor.CreateCommonTextEditor(),validation:Common.Validators.ValidateNullableIpv4Address(Main.GetString("ErrorIpAddressWrongFormat") ))),
                (_serverPortParameter = new ReadWriteRelationParameter("CEAR_SSH_CLIENT_PARAMS_PORT_SERVER","ClientSshGroup",editor:Editor.CreateCommonNumberEditorIntValue(1, 65535))),
                (_remoteServerPortParameter = new ReadWriteRelationParameter("CEAR_SSH_CLIENT_PARAMS_PORT_REMOTE_SERVER","ClientSshGroup",editor:Editor.CreateCommonNumberEditorIntValue(1, 65535))),
                (_usernameParameter = new ReadWriteRelationParameter("CEAR_SSH_CLIENT_PARAMS_USERNAME","ClientSshGroup",editor:Editor.CreateCommonTextEditor(0,32))),
                (_userPasswordParameter = new ReadWriteRelationParameter("CEAR_SSH_CLIENT_PARAMS_USER_PASSWORD","ClientSshGroup",editor:Editor.CreateCommonTextEditor(0,32))),
                (_logPostingEndDateParameter = new ReadWriteRelationParameter("CEAR_SSH_CLIENT_PARAMS_LOG_POSTING_END_DATE","ClientSshGroup",editor:Editor.CreateCommonDateSelector())),
                (_hourSendingLogsParameter = new ReadWriteRelationParameter("CEAR_SSH_CLIENT_PARAMS_HOUR_SENDING_LOGS","ClientSshGroup",editor:Editor.CreateCommonNumberEditorIntValue(0, 23))),
                (_maxDurationSendingLogsParameter = new ReadWriteRelationParameter("CEAR_SSH_CLIENT_PARAMS_MAX_DURATION_SENDING_LOGS","ClientSshGroup",editor:Editor.CreateCommonComboBox(MaxDurationValue))),
                (_downloadingFirmwareParameter = new ReadWriteRelationParameter("CEAR_SSH_CLIENT_PARAMS_DOWNLOADING_FIRMWARE","ClientSshGroup",editor:Editor.CreateCommonComboBox(Common.Localize.LocalizeStrings(SshUpdateModeValue)))),
                (_hourFirmwareCheckingParameter = new ReadWriteRelationParameter("CEAR_SSH_CLIENT_PARAMS_HOUR_FIRMWARE_CHECKING","ClientSshGroup",editor:Editor.CreateCommonNumberEditorIntValue(0, 23))),
                (_maxDurationFirmwareDownloadingParameter = new ReadWriteRelationParameter("CEAR_SSH_CLIENT_PARAMS_MAX_DURATION_FIRMWARE_DOWNLOADING","ClientSshGroup",editor:Editor.CreateCommonComboBox(MaxDurationValue)))
            }
        };
    }




    /// <summary>
    /// Only reads from the device and fills the parameters.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        //прочитать параметры с устройства
        var resultFromDevice = await context.ExecuteAsync<SshClientParameters>(group, "ReadSshClientParams", ct);

        //обновить значение в параметрах
                    _ipAddressParameter.Values[0].Value = resultFromDevice.IPAddress.ToString();
                    // Numeric, text and date fields are copied unchanged, while the IP address
                    // above is stored as its string form.
                    _serverPortParameter.Values[0].Value = resultFromDevice.Port;
                    _remoteServerPortParameter.Values[0].Value = resultFromDevice.SshPort;
                    _usernameParameter.Values[0].Value = resultFromDevice.Username;
                    _userPasswordParameter.Values[0].Value = resultFromDevice.Password;
                    _logPostingEndDateParameter.Values[0].Value = resultFromDevice.LogsUploadExpirationDate;
                    _hourSendingLogsParameter.Values[0].Value = resultFromDevice.LogsUploadHourUtc;
                    // Array.IndexOf turns the minute count into a combo index by comparing its
                    // string form, so 60 becomes index 1, and a count other than 30, 60, 90 or 120
                    // gives -1.
                    _maxDurationSendingLogsParameter.Values[0].Value = Array.IndexOf(MaxDurationValue, resultFromDevice.MaxLogsUploadDurationMinutes.ToString());
                    // The device mode's name must equal one of the SshUpdateModeLocalize names to
                    // match; any other name yields -1.
                    _downloadingFirmwareParameter.Values[0].Value = Array.IndexOf(SshUpdateModeValue, resultFromDevice.UpdateMode.ToString());
                    _hourFirmwareCheckingParameter.Values[0].Value = resultFromDevice.UpdateCheckHourUtc;
                    _maxDurationFirmwareDownloadingParameter.Values[0].Value = Array.IndexOf(MaxDurationValue, resultFromDevice.MaxUpdateDownloadDurationMinutes.ToString());
    }

    #endregion
}
