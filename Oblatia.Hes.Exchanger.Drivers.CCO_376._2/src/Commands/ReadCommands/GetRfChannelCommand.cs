/*
 * Reads the RF network's channel settings, checks that the reply answers this function, and
 * validates the frequency that RfChannelResponse computes from the option and working band. A
 * reply is accepted only if that frequency is a number within MIN_VALUE..MAX_VALUE. Otherwise an
 * InvalidOperationException carries the localized message together with the offending values.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    /// <summary>
    /// 3142 — Диапазон рабочий РЧ-сети.
    /// </summary>
    public class GetRfChannelCommand : CcoCommand
    {
        public GetRfChannelCommand()
        {
            AFN = (byte)CcoAfnCommands.ReadCommands;
            Fn = (ushort)FnCommandReadParam.GetRfChannel; // 142
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        /// <summary>
        /// Inclusive bounds compared against FrequencyMHz, so they are in MHz; 868.7 and 869.2
        /// themselves pass.
        /// </summary>
        private const double MIN_VALUE = 868.7;
        private const double MAX_VALUE = 869.2;

        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));
            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get(LocalizationHelper.ErrorDeviceResponse));

            // The returned Fn is kept here, so a reply carrying any other function number falls
            // through to the exception at the end.
            var denyResp = ComputeRespFnAndCheckDeny(response, out int returnedFn);
            if (denyResp != null) return denyResp;

            if (returnedFn == (ushort)FnCommandReadParam.GetRfChannel)
            {
                // Three data bytes are needed: option at 9, working band at 10 and monitor band at
                // 11.
                if (response.Length < 12) throw new ArgumentException(LocalizationHelper.Get(LocalizationHelper.ErrorDeviceResponse));
                var rfResp = new RfChannelResponse
                {
                    Option = response[9],
                    WorkingBand = response[10],
                    MonitorBand = response[11]
                };

                // Валидация рассчитанной частоты
                double freq = rfResp.FrequencyMHz;
                // NaN is checked first because it compares false with both bounds and would
                // otherwise pass the range test below.
                if (double.IsNaN(freq))
                {
                    string message = LocalizationHelper.Get(LocalizationHelper.ErrorFrequencyCalculate);
                    throw new InvalidOperationException($"{message} (option={rfResp.Option}, channel={rfResp.WorkingBand})");
                }

                if (freq < MIN_VALUE || freq > MAX_VALUE)
                {
                    string message = LocalizationHelper.Get(LocalizationHelper.ErrorFrequencyValue);
                    throw new InvalidOperationException($"{message} {freq:F1}");
                }

                return rfResp;
            }

            throw new InvalidOperationException(LocalizationHelper.Get(LocalizationHelper.ErrorResponseFn) + $" {returnedFn}");
        }
    }
}
