/*
 * Supplies default settings records for the DLMS and SMP_M protocol libraries and for the RS232
 * channel, the full set of device version features, and a list of confirmation dialogs for each
 * localizer. Each settings property is expression-bodied, so every read builds a new
 * HesLibrarySettingInfo with its own dictionary, whereas DefaultFeatures is a single set created
 * with the class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Dialogs;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon
{
    public static class DefaultSettings
    {
        /// <summary>
        /// The name provider ignores its culture argument and looks the name up in the current UI
        /// culture, falling back to DLMS when GetString returns null. The settings dictionary is
        /// empty.
        /// </summary>
        public static HesLibrarySettingInfo DefaultDLMSProtocolSettings => new HesLibrarySettingInfo(
            Symbol: "Default",
            LibrarySymbol: "PROTO_DLMS",
            NameProvider: culture => Resources.ResourceManager.GetString("DefualtProtocol.Dlms.Name") ?? "DLMS",
            Settings: new Dictionary<string, string>()
        {
        });

        /// <summary>
        /// SMPM_WAIT_TIME is in hours:minutes:seconds form, so 00:00:30 is thirty seconds, and the
        /// values are stored as strings.
        /// </summary>
        public static HesLibrarySettingInfo DefaultSMPMProtocolSettings => new HesLibrarySettingInfo(
            Symbol: "Default SMP_M",
            LibrarySymbol: "PROTO_SMP_M",
            NameProvider: _ => "SMPM Default",
            Settings: new Dictionary<string, string>
            {
                { "SMPM_RESEND_COUNT", "3" },
                { "SMPM_WAIT_TIME", "00:00:30" }
            });

        /// <summary>
        /// The unnamed second argument fills LibrarySymbol by position. PortName is null, so no
        /// port is set by default.
        /// </summary>
        public static HesLibrarySettingInfo DefaultRS232Settings => new HesLibrarySettingInfo(
            Symbol: "Default",
            "CHAN_TYPE_RS232",
            NameProvider: _ => "RS232 (DLMS)",
            Settings: new Dictionary<string, string>()
            {
                { "PortName", null },
                { "BaudRate", "9600" },
                { "DataBits", "8" },
                { "Parity", "None" },
                { "StopBits", "One" },
                { "ReadTimeOut", "256" },
                { "WriteTimeOut", "256" },
            });

        /// <summary>
        /// Enum.GetValues lists every DeviceVersionFeatures member, so the default set holds all of
        /// them.
        /// </summary>
        public static IReadOnlySet<DeviceVersionFeatures> DefaultFeatures = new HashSet<DeviceVersionFeatures>(Enum.GetValues <DeviceVersionFeatures >());
    }

    public class DialogsConfig
    {
        private readonly IReadOnlyList<ConfirmationDialogDescriptor> _dialogs;

        public DialogsConfig(ICEStringLocalizer localizer)
        {
            // The array is built once per instance and every descriptor shares the same localizer.
            // The last argument is true for the two relay dialogs and false for the two time
            // dialogs.
            _dialogs = new[]
            {
                new ConfirmationDialogDescriptor("Meters.Dialogs.TurnOnRelay", "Meters.Dialogs.TurnOnRelay.SettingsTitle", "Meters.Dialogs.TurnOnRelay.Title", "Meters.Dialogs.TurnOnRelay.Body", localizer, true),
                new ConfirmationDialogDescriptor("Meters.Dialogs.TurnOffRelay", "Meters.Dialogs.TurnOffRelay.SettingsTitle", "Meters.Dialogs.TurnOffRelay.Title", "Meters.Dialogs.TurnOffRelay.Body", localizer, true),
                new ConfirmationDialogDescriptor("Meters.Dialogs.SetTime", "Meters.Dialogs.SetTime.SettingsTitle", "Meters.Dialogs.SetTime.Title", "Meters.Dialogs.SetTime.Body", localizer, false),
                new ConfirmationDialogDescriptor("Meters.Dialogs.CorrectTime", "Meters.Dialogs.CorrectTime.SettingsTitle", "Meters.Dialogs.CorrectTime.Title", "Meters.Dialogs.CorrectTime.Body", localizer, false)
            };
        }

        public IEnumerable<ConfirmationDialogDescriptor> Dialogs()
        {
            return _dialogs;
        }
    }
}
