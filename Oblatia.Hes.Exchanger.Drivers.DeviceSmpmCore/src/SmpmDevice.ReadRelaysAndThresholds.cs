/*
 * Reads relay, limiter-threshold, tariff-activation, profile-period and special-day settings from
 * an SMPM meter through the shared `_smpm` helper. Each reader asks `SmpmGetOnePacket` for one
 * uplink packet of a given type, with that type's `ReadParamNum` cast to `ushort`. It then passes
 * the packet to a matching `_smpm` decoder. Most readers return the decoded value as a string.
 * Every reader except the special-days one logs any failure through `_runtime` and rethrows it as
 * `UnsupportedDataException`, so callers only need to handle that one type.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
#pragma warning disable 1998

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore
{
    public partial class SmpmDevice : Core.Abstractions.Device, ISmpmDevice
    {
        /// <summary>
        /// Requests the profile interval packet stamped with the current local time, and returns
        /// whatever string `SmpmGetProfileAveragingInterval` builds from it. Any failure, from
        /// transport, cancellation or decoding, ends up as `UnsupportedDataException` with the flag
        /// set to true; the caught exception is not attached to it.
        /// </summary>
        private async Task<string> ReadProfilePeriod(CancellationToken ct)
        {
            try
            {
                var resultPacket =
                    await _smpm.SmpmGetOnePacket<SmpmUl16bProfileIntervalTimeR>(DateTime.Now,
                        (ushort) SmpmUl16bProfileIntervalTimeR.ReadParamNum, ct);

                return _smpm.SmpmGetProfileAveragingInterval(resultPacket);
            }
            catch (Exception ex)
            {
                // Logging happens before the throw, so the log entry is written even if the caller
                // swallows the exception.
                _runtime.LogError("Получено неизвестное значение ST_AC_ACTIVE_DAY_PROFILE_TABLE");
                throw new UnsupportedDataException("Получено неизвестное значение ST_AC_ACTIVE_DAY_PROFILE_TABLE", true);
            }
        }

        /// <summary>
        /// Reads the relay load status packet and returns the blocker status from
        /// `GetRelayBlockerStatus`, formatted with `ToString()`.
        /// </summary>
        private async Task<string> ReadRelayBlockerStatus(CancellationToken ct)
        {
            try
            {
                var resultPacket =
                    await _smpm.SmpmGetOnePacket<SmpmUl16bRelayLoadStatusR>(DateTime.Now,
                        (ushort) SmpmUl16bRelayLoadStatusR.ReadParamNum, ct);

                var status = _smpm.GetRelayBlockerStatus(resultPacket);

                return status.ToString();
            }
            catch
            {
                _runtime.LogError("Получено неизвестное значение ST_RELAY_BLOCKER_STATUS");
                throw new UnsupportedDataException(
                    "Получено неизвестное значение ST_RELAY_BLOCKER_STATUS", true);
            }
        }

        /// <summary>
        /// Returns the relay load control mode decoded by `GetRelayLoadMode` as text.
        /// </summary>
        private async Task<string> ReadRelayControlMode(CancellationToken ct)
        {
            try
            {
                var resultPacket =
                    await _smpm.SmpmGetOnePacket<SmpmUl16bRelayLoadModeR>(DateTime.Now,
                        (ushort) SmpmUl16bRelayLoadModeR.ReadParamNum, ct);

                var controlMode = _smpm.GetRelayLoadMode(resultPacket);
                return controlMode.ToString();
            }
            catch
            {
                _runtime.LogError("Получено неизвестное значение ST_DIO_LOADRELAY1_CONTROL_MODE");
                throw new UnsupportedDataException(
                    "Получено неизвестное значение ST_DIO_LOADRELAY1_CONTROL_MODE", true);
            }
        }

        /// <summary>
        /// Returns the activation time of passive settings as a nullable `DateTime`, exactly as
        /// `GetSetACTime` decodes it; this is the only reader here that does not convert its result
        /// to a string.
        /// </summary>
        private async Task<DateTime?> ReadSetACTime(CancellationToken ct)
        {
            try
            {
                var resultPacket =
                    await _smpm.SmpmGetOnePacket<SmpmUl16bDataPassivActivationR>(DateTime.Now,
                        (ushort) SmpmUl16bDataPassivActivationR.ReadParamNum, ct);

                return _smpm.GetSetACTime(resultPacket);
            }
            catch (Exception e)
            {
                _runtime.LogError("Получено неизвестное значение ST_AC_TIME");
                throw new UnsupportedDataException("Получено неизвестное значение ST_AC_TIME", true);
            }
        }

        /// <summary>
        /// Collects special-day entries across several requests, because one packet carries only
        /// part of the table. The date passed to `SmpmGetOnePacket` selects the portion to fetch.
        /// This method has no catch block, so any failure reaches the caller unchanged.
        /// </summary>
        private async Task<List<SpecialDaysTable>> ReadSpecialDays(CancellationToken ct)
        {
            var parsing = false;
            // The request date starts at a fixed value and moves forward three years per request,
            // so the third request uses the start date plus six years.
            var nextDate = new DateTime(2000, 1, 1);

            var result = new List<SpecialDaysTable>();

            while (!parsing)
            {
                var resultPacket =
                    await _smpm.SmpmGetOnePacket<SmpmUl16bSpecialDaysTableR>(nextDate,
                        (ushort) SmpmUl16bSpecialDaysTableR.ReadParamNum, ct);

                var daysTables =  _smpm.GetSpecialDaysTable(resultPacket);

                foreach (var dayTable in daysTables)
                {
                    // An entry whose `DayId`, `Year`, `Month`, `Day` and `Index` all match these
                    // literals marks the end of the table. It is not added to the result, and the
                    // `break` also skips any entries after it in the same packet.
                    if (dayTable.DayId == 0 && dayTable.Year == 2012 && dayTable.Month == 1 && dayTable.Day == 1 && dayTable.Index == 0)
                    {
                        parsing = true;
                        break;
                    }
                    result.Add(dayTable);
                }

                // The loop only stops when a packet contains the end marker.
                nextDate = nextDate.AddYears(3);
            }

            return result;
        }

        /// <summary>
        /// Reads the limiter's current threshold and returns it as text.
        /// </summary>
        private async Task<string> ReadThresholdActionCurrent(CancellationToken ct)
        {
            try
            {
                var resultPacket =
                    await _smpm.SmpmGetOnePacket<SmpmUl16bLimIValR>(DateTime.Now, (ushort) SmpmUl16bLimIValR.ReadParamNum, ct);

                var threshold = _smpm.GetThresholdActionCurrent(resultPacket);

                return threshold.ToString();
            }
            catch
            {
                _runtime.LogError("Получено неизвестное значение THR_LIMITER_MAX_CURRENT_VALUE");
                throw new UnsupportedDataException(
                    "Получено неизвестное значение THR_LIMITER_MAX_CURRENT_VALUE", true);
            }
        }

        /// <summary>
        /// Reads the limiter's active-power threshold and returns it as text.
        /// </summary>
        private async Task<string> ReadThresholdForLimiterActivePower(CancellationToken ct)
        {
            try
            {
                var resultPacket =
                    await _smpm.SmpmGetOnePacket<SmpmUl16bLimPValR>(DateTime.Now, (ushort) SmpmUl16bLimPValR.ReadParamNum, ct);

                var threshold = _smpm.GetThresholdForLimiterActivePower(resultPacket);

                return threshold.ToString();
            }
            catch
            {
                _runtime.LogError("Получено неизвестное значение THR_LIMITER_ACTIV_POWER_VALUE");
                throw new UnsupportedDataException(
                    "Получено неизвестное значение THR_LIMITER_ACTIV_POWER_VALUE", true);
            }
        }

        /// <summary>
        /// Reads the limiter's temperature threshold from `GetThresholdLimiterTemperature` and
        /// returns it as text.
        /// </summary>
        private async Task<string> ReadThresholdForLimiterTemp(CancellationToken ct)
        {
            try
            {
                var resultPacket =
                    await _smpm.SmpmGetOnePacket<SmpmUl16bLimTemValR>(DateTime.Now, (ushort) SmpmUl16bLimTemValR.ReadParamNum, ct);

                var temp = _smpm.GetThresholdLimiterTemperature(resultPacket);

                return temp.ToString();
            }
            catch
            {
                _runtime.LogError("Получено неизвестное значение THR_LIMITER_TEMP_VALUE");
                throw new UnsupportedDataException(
                    "Получено неизвестное значение THR_LIMITER_TEMP_VALUE", true);
            }
        }
    }
}
