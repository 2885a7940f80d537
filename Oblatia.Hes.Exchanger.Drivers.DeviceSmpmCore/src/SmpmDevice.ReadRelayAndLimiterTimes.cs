/*
 * Reads relay-state and limiter timing parameters from an SMPM device. Each method asks `_smpm`
 * for one packet of a fixed type, passing the current local time and that packet type's read
 * parameter number. It then hands the packet to a matching `_smpm` getter and converts the result.
 * Any exception inside the try block, cancellation included, is logged through `_runtime` and
 * replaced by an UnsupportedDataException with the flag `true`. The methods share only `_smpm` and
 * `_runtime` and do not depend on being called in any order.
 */
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.IntegrationIntervals;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using System;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;
using Oblatia.Cloud.Primitives.Common;
using System.Numerics;
using Oblatia.Hes.Exchanger.Drivers.Smpm;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore
{
    public partial class SmpmDevice : Device, ISmpmDevice
    {
        public async Task<string> ReadLoadRelay1(CancellationToken ct)
        {
            try
            {
                var response = await _smpm.SmpmGetOnePacket<SmpmUl16bRelayLoadStateR>(DateTime.Now, (ushort)SmpmUl16bRelayLoadStateR.ReadParamNum, ct);
                SmpmUl16bRelayLoadStateR packet = response;
                // The string form of the getter's result is returned as is; its format depends on
                // the type that GetLoadRelay1 returns.
                return _smpm.GetLoadRelay1(packet).ToString();
            }
            catch
            {
                // The interpolation inserts a constant literal, so the logged text is fixed for
                // this parameter and says nothing about the value or error that was received.
                _runtime.LogError($"Получено неизвестное значение {"ST_DIO_LOADRELAY1"}");
                // The bare catch keeps no reference to the original exception, so its message and
                // stack trace are not carried into the new one.
                throw new UnsupportedDataException($"Получено неизвестное значение {"ST_DIO_LOADRELAY1"}", true);
            }
        }

        /// <summary>
        /// Unlike the string readers, this one can return null for a value the device reports but
        /// the enum cannot name; only exceptions lead to UnsupportedDataException.
        /// </summary>
        public async Task<ProfileAveragingInterval?> ReadProfileAveragingInterval(CancellationToken ct)
        {
            try
            {
                var response = await _smpm.SmpmGetOnePacket<SmpmUl16bProfileIntervalTimeR>(DateTime.Now, (ushort)SmpmUl16bProfileIntervalTimeR.ReadParamNum, ct);
                SmpmUl16bProfileIntervalTimeR packet = response;
                var averagePeriods = _smpm.SmpmGetProfileAveragingInterval(packet);
                // The getter's value is turned into an enum member name, e.g. 30 gives
                // "Interval_30", which matches only if ProfileAveragingInterval declares a member
                // with exactly that name. A null value gives "Interval_", which the null check
                // below rejects.
                var averagePeriod = $"Interval_{averagePeriods}";
                // Enum.IsDefined with a string requires an exact, case-sensitive name match;
                // TryParse then produces the enum value for that name.
                if (averagePeriods != null && Enum.IsDefined(typeof(ProfileAveragingInterval), averagePeriod)
                    && Enum.TryParse<ProfileAveragingInterval>(averagePeriod, out var period))
                    return period;
                // Null is reached for a null or unmatched value without logging, unlike the
                // failures handled in the catch block.
                return null;
            }
            catch (Exception)
            {
                _runtime.LogError($"Получено неизвестное значение {"ST_PROFILE_AVERAGING_INTERVAL"}");
                throw new UnsupportedDataException($"Получено неизвестное значение {"ST_PROFILE_AVERAGING_INTERVAL"}", true);
            }
        }
        /// <summary>
        /// This and the following limiter readers repeat one pattern: fetch the packet type, pass
        /// it to the matching getter, and return ToString of the result.
        /// </summary>
        public async Task<string> ReadLimiterMinUnderTimeCurrent(CancellationToken ct)
        {
            try
            {
                SmpmUl16bLimITimeR packet = await _smpm.SmpmGetOnePacket<SmpmUl16bLimITimeR>(DateTime.Now,
                    (ushort)SmpmUl16bLimITimeR.ReadParamNum, ct);
                // No range or validity check happens here; any value the getter returns is passed
                // on as text.
                var rezultat = _smpm.GetLimiterMinUnderTimeCurrent(packet);
                return rezultat.ToString();
            }
            catch
            {
                _runtime.LogError($"Получено неизвестное значение {"LIMITER_MIN_UNDER_TIME_CURRENT"}");
                throw new UnsupportedDataException($"Получено неизвестное значение {"LIMITER_MIN_UNDER_TIME_CURRENT"}", true);
            }

        }
        //SmpmUl16bLimUTimeR ReadLimiterMinUnderTimeVoltage
        public async Task<string> ReadLimiterMinUnderTimeVoltage(CancellationToken ct)
        {
            try
            {
                SmpmUl16bLimUTimeR packet = await _smpm.SmpmGetOnePacket<SmpmUl16bLimUTimeR>(DateTime.Now,
                    (ushort)SmpmUl16bLimUTimeR.ReadParamNum, ct);
                // The voltage getter receives the packet read with SmpmUl16bLimUTimeR's parameter
                // number.
                var rezultat = _smpm.GetLimiterMinUnderTimeVoltage(packet);
                return rezultat.ToString();
            }
            catch
            {
                _runtime.LogError($"Получено неизвестное значение {"LIMITER_MIN_UNDER_TIME_VOLTAGE"}");
                throw new UnsupportedDataException($"Получено неизвестное значение {"LIMITER_MIN_UNDER_TIME_VOLTAGE"}", true);
            }
        }

        //SmpmUl16bLimDiffTimeR ReadLimiterMinUnderTimeUnbalans
        public async Task<string> ReadLimiterMinUnderTimeUnbalans(CancellationToken ct)
        {
            try
            {
                SmpmUl16bLimDiffTimeR packet = await _smpm.SmpmGetOnePacket<SmpmUl16bLimDiffTimeR>(DateTime.Now,
                    (ushort)SmpmUl16bLimDiffTimeR.ReadParamNum, ct);
                // The packet type and getter must stay paired, since each getter is given the
                // packet fetched with that type's parameter number.
                var rezultat = _smpm.GetLimiterMinUnderTimeUnbalans(packet);
                return rezultat.ToString();
            }
            catch
            {
                _runtime.LogError($"Получено неизвестное значение {"LIMITER_MIN_UNDER_TIME_UNBALANS"}");
                throw new UnsupportedDataException($"Получено неизвестное значение {"LIMITER_MIN_UNDER_TIME_UNBALANS"}", true);
            }
        }
        //SmpmUl16bLimTemTimeR ReadLimiterMinUnderTimeTemperature
        public async Task<string> ReadLimiterMinUnderTimeTemperature(CancellationToken ct)
        {
            try
            {
                SmpmUl16bLimTemTimeR packet = await _smpm.SmpmGetOnePacket<SmpmUl16bLimTemTimeR>(DateTime.Now,
                    (ushort)SmpmUl16bLimTemTimeR.ReadParamNum, ct);
                var rezultat = _smpm.GetLimiterMinUnderTimeTemperature(packet);
                return rezultat.ToString();
            }
            catch
            {
                _runtime.LogError($"Получено неизвестное значение {"LIMITER_MIN_UNDER_TIME_TEMPERATURE"}");
                throw new UnsupportedDataException($"Получено неизвестное значение {"LIMITER_MIN_UNDER_TIME_TEMPERATURE"}", true);
            }
        }
        //SmpmUl16bLimMagTimeR ReadLimiterMinUnderTimeMagnetic
        public async Task<string> ReadLimiterMinUnderTimeMagnetic(CancellationToken ct)
        {
            try
            {
                SmpmUl16bLimMagTimeR packet = await _smpm.SmpmGetOnePacket<SmpmUl16bLimMagTimeR>(DateTime.Now,
                    (ushort)SmpmUl16bLimMagTimeR.ReadParamNum, ct);
                // Like its siblings, this reader ends with a catch that turns any failure into
                // UnsupportedDataException under this parameter's name.
                var rezultat = _smpm.GetLimiterMinUnderTimeMagnetic(packet);
                return rezultat.ToString();
            }
            catch
            {
                _runtime.LogError($"Получено неизвестное значение {"LIMITER_MIN_UNDER_TIME_MAGNETIC"}");
                throw new UnsupportedDataException($"Получено неизвестное значение {"LIMITER_MIN_UNDER_TIME_MAGNETIC"}", true);
            }
        }
    }
}
