/*
 * Base for media mode queries: subclasses set AFN and Fn and send no payload, and ParseResponse
 * turns the first data byte of the reply into a MediaMode after the deny check.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase
{
    public abstract class GetMediaModeCommandBase : CcoCommand
    {
        protected GetMediaModeCommandBase()
        {
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));
            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get("Error_DeviceResponse"));

            var deny = ComputeRespFnAndCheckDeny(response, out _);
            if (deny != null) return deny;

            var responseSpan = response.AsSpan();
            // Data starts at offset 9, after the 6-byte R field, AFN and the two Fn bytes.
            var dataSpan = responseSpan[9..];
            var modeValue = dataSpan[0];

            // Only 0, 1 and 2 are accepted (Hybrid, PlcOnly, RfOnly); any other byte throws rather
            // than producing an undefined enum value.
            if (!Enum.IsDefined(typeof(MediaMode), modeValue))
                throw new ArgumentOutOfRangeException("raw", modeValue, LocalizationHelper.Get("Error_MediaMode"));

            var mode = (MediaMode)modeValue;

            return new MediaModeResponse
            {
                Mode = mode
            };
        }
    }
}
