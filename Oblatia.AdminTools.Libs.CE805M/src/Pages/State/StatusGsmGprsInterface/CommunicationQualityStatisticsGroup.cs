/*
 * Reads a history of signal-quality records from the device and shows each record as a read-only
 * row with its time, raw quality and a scaled value. The constructor creates rows for indexes 0 to
 * 99, and each row's symbol doubles as the device record index. Exchange requests the records for
 * rows whose State is Editable and gathers every answer inside CallWithSuspendSessionClose. Only
 * after that call completes does it match each answer to its row by index and fill the row's three
 * value slots. A failure while reading marks all rows Error and rethrows.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CEAC_R_SIGNAL_QUALITY_STAT;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.State.StatusGsmGprsInterface;

public class CommunicationQualityStatisticsGroup : GroupWrapperBase
{
    public CommunicationQualityStatisticsGroup(Runtime runtime)
    {
        // Index 0 becomes the row captioned "1", and index 99 becomes the row captioned "100".
        var parameterList = Enumerable.Range(0, 100)
                .Select(createParameter)
                .ToList();

        group = new Group
        {
            Caption = Main.GetString("CommunicationQualityStatisticsGroup"),
            Symbol = "GsmGprsInterfaceStatusPage_CommunicationQualityStatisticsGroup",
            Editable = false,
            ParValueCaptions =
            [
                Main.GetString("DateTime"),
                Main.GetString("SignalQuality"),
                Main.GetString("SignalQualityPercent")
            ],
            Parameters = new ObservableCollection<Parameter>(parameterList)
        };
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        // Row symbols are the decimal index strings made by createParameter, so parsing them as
        // ushort gives the record indexes to request; rows in any other state are not requested.
        var indexes = group.Parameters
            .Where(p => p.State == ParameterState.Editable)
            .Select(p => ushort.Parse(p.Symbol))
            .ToArray();

        // Answers are buffered here and applied after the session call, so no row is changed while
        // the stream is still being read.
        var results = new List<GroupAnswer<SignalQualityStat>>();

        await context.Session.CallWithSuspendSessionClose(async token =>
        {
            try
            {
                await foreach (var result in context.Session.Invoke<IAsyncEnumerable<GroupAnswer<SignalQualityStat>>>("ReadSignalQualityStat", indexes, ct))
                    results.Add(result);
            }
            catch
            {
                foreach (var parameter in group.Parameters)
                    parameter.ExecState = ParameterExecutionState.Error;
                
                throw;
            }
        }, ct);

        foreach (var result in results)
        {
            // The answer's IndexDevice is matched against the row symbol, e.g. index 4 selects the
            // row captioned "5", whose value symbols are "4Time", "4SignalQuality" and
            // "4SignalQualityPercent".
            var parameter = group.Parameters.FirstOrDefault(x => x.Symbol == result.IndexDevice.ToString());
            var timeValue = parameter.Values.FirstOrDefault(x => x.Symbol == parameter.Symbol + nameof(SignalQualityStat.Time));
            var signalQualityValue = parameter.Values.FirstOrDefault(x => x.Symbol == parameter.Symbol + nameof(SignalQualityStat.SignalQuality));
            var signalQualityPercentValue = parameter.Values.FirstOrDefault(x => x.Symbol == parameter.Symbol + "SignalQualityPercent");

            parameter.ExecState = ParameterExecutionState.Finish;

            // When the answer's SignalQuality flag is false, all three slots are cleared to empty
            // strings; otherwise SignalStrength is shown raw and also multiplied by 3.225 and
            // rounded up, e.g. 20 gives 64.5 and then 65.
            if (!result.Answer.SignalQuality)
            {
                timeValue.Value                   = "";
                signalQualityValue.Value          = "";
                signalQualityPercentValue.Value   = "";
            }
            else
            {
                var resSignal = (int)Math.Ceiling(result.Answer.SignalStrength * 3.225);

                timeValue.Value                 = result.Answer.Time.FormatDateTime();
                signalQualityValue.Value        = result.Answer.SignalStrength;
                signalQualityPercentValue.Value = ((int?)resSignal).ToDisplayString();
            }
        }
    }

    /// <summary>
    /// The order of the three values matches the ParValueCaptions set in the constructor: time,
    /// signal quality, scaled value.
    /// </summary>
    private Parameter createParameter(int name)
    {
        var parameter = new Parameter
        {
            Caption = (name + 1).ToString(),
            Symbol = name.ToString(),
            ParameterAccessLevel = ParameterAccessLevel.ReadOnly,
            Visible = true,
            Values = new ObservableCollection<ParameterValue>
            {
                new (null)
                {
                    Symbol = $"{name}{nameof(SignalQualityStat.Time)}",
                    Editor = Editor.CreateLabel(),
                    Visible = true
                },

                new (null)
                {
                    Symbol = $"{name}{nameof(SignalQualityStat.SignalQuality)}",
                    Editor = Editor.CreateLabel(),
                    Visible = true
                },

                new (null)
                {
                    Symbol = $"{name}SignalQualityPercent",
                    Editor = Editor.CreateLabel(),
                    Visible = true
                },
            }
        };

        return parameter;
    }
}
