/*
 * Reads limiter and energy-accounting settings from an SMPM device. Each method requests one
 * uplink packet from _smpm by the parameter number of its packet type, then passes it to a
 * matching _smpm decoder and returns the result. Every method catches any exception from the
 * request or the decoding, logs an error naming a DevicePacketTypes member and throws
 * UnsupportedDataException in its place, without the original as inner exception. Cancellation
 * through ct therefore also surfaces as UnsupportedDataException.
 */
using Oblatia.Cloud.Primitives.Exchange.BillingPeriod;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.Smpm;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Text;

using DevicePacketTypes = Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.DevicePacketTypes;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;
public partial class SmpmDevice :
    Device,
    ISmpmDevice
{
    public async Task<string> ReadLimiterActionVoltage(CancellationToken ct)
    {
        try
        {
            // The current local time goes in as the request time, and the packet's ReadParamNum is
            // cast to ushort to select the parameter.
            var smpmLimUValR = await _smpm.SmpmGetOnePacket<SmpmUl16bLimUValR>(DateTime.Now, (ushort)SmpmUl16bLimUValR.ReadParamNum, ct);
            var thresholdVoltage = _smpm.GetThresholdActionVoltage(smpmLimUValR);
            return thresholdVoltage.ToString();
        }
        catch
        {
            // The message reads "Unknown value received" followed by the packet type name; the
            // same pattern repeats in every catch below.
            _runtime.LogError($"Получено неизвестное значение {nameof(DevicePacketTypes.THR_LIMITER_MAX_VOLTAGE_VALUE)}");
            throw new UnsupportedDataException($"Получено неизвестное значение {nameof(DevicePacketTypes.THR_LIMITER_MAX_VOLTAGE_VALUE)}");
        }
    }

    /// <summary>
    /// Same request, decode and ToString pattern as ReadLimiterActionVoltage, for the limiter's
    /// time packet.
    /// </summary>
    public async Task<string> ReadLimiterMinUnderTimeActivePower(CancellationToken ct)
    {
        try
        {
            var smpmLimPTimeR = await _smpm.SmpmGetOnePacket<SmpmUl16bLimPTimeR>(DateTime.Now, (ushort)SmpmUl16bLimPTimeR.ReadParamNum, ct);
            var LimiterMinUnderTimeActivPower = _smpm.GetLimiterMinUnderTimeActivPower(smpmLimPTimeR);
            return LimiterMinUnderTimeActivPower.ToString();
        }
        catch
        {
            _runtime.LogError($"Получено неизвестное значение {nameof(DevicePacketTypes.LIMITER_MIN_UNDER_TIME_ACTIV_POWER)}");
            throw new UnsupportedDataException($"Получено неизвестное значение {nameof(DevicePacketTypes.LIMITER_MIN_UNDER_TIME_ACTIV_POWER)}");
        }
    }

    public async Task<uint?> ReadAgreedVoltagePowerSupply(CancellationToken ct)
    {
        try
        {
            // The starting 0 is always overwritten. Although the return type is nullable, this
            // method never returns null; a failure throws instead.
            uint voltage = 0;
            var packets = await _smpm.SmpmGetOnePacket<SmpmUl16bAgreedVoltageR>(
                DateTime.Now,
                (ushort)SmpmUl16bAgreedVoltageR.ReadParamNum,
                ct);
            voltage = _smpm.GetAgreedVoltagePowerSupply(packets);
            return voltage;
        }
        catch (Exception)
        {
            _runtime.LogError($"Получено неизвестное значение {nameof(DevicePacketTypes.ST_AGREED_VOLTAGE_POWER_SUPPLY)}");
            throw new UnsupportedDataException($"Получено неизвестное значение {nameof(DevicePacketTypes.ST_AGREED_VOLTAGE_POWER_SUPPLY)}");
        }
    }

    public async Task<BillingPeriodEndTimeDTO?> ReadBillingPeriodEndTime(CancellationToken ct)
    {
        try
        {
            var packets =
            await _smpm.SmpmGetOnePacket<SmpmUl16bPayDayR>(
                    DateTime.Now,
                    (ushort)SmpmUl16bPayDayR.ReadParamNum,
                    ct);

            // Only the day of the month comes from the device; the other date fields are filled
            // with fixed values.
            var day = _smpm.GetBillingPeriodEndTime(packets);
            var dayOfWeek = (BillingDayOfWeek)0xFF;
            // A decoded day of 0 is mapped to the same 0xFF value used for day of week and month.
            // For example, day 15 gives dayOfMonth 15, and day 0 gives 0xFF.
            var dayOfMonth = (BillingDayOfMonth)(day == 0 ? 0xFF : day);
            var monthOfYear = (BillingMonthOfYear)0xFF;
            ushort? uinumber = 0;

            var date = new BillingPeriodEndTimeDateDTO(uinumber, monthOfYear, dayOfMonth, dayOfWeek);
            // The time part is passed as null, so callers get only the date part.
            return new BillingPeriodEndTimeDTO(date, null);
        }
        catch (Exception)
        {
            _runtime.LogError($"Получено неизвестное значение {nameof(DevicePacketTypes.ST_BILLING_PERIOD_END_TIME)}");
            throw new UnsupportedDataException($"Получено неизвестное значение {nameof(DevicePacketTypes.ST_BILLING_PERIOD_END_TIME)}");
        }
    }

    /// <summary>
    /// Builds one string from a series of packets, one request per loop pass, until the decoder
    /// flags the last one.
    /// </summary>
    public async Task<string> ReadDevicePointData(CancellationToken ct)
    {
        try
        {
            bool isLast = false;
            var times = new StringBuilder();
            // The date is used only as the request time argument and serves as a per-packet step.
            // It starts at 2001-01-01 and moves one year forward each pass.
            var date = new DateTime(2001, 1, 1);
            // The loop ends only when GetDevicePointData reports the last packet, or when a
            // request or decode throws. For example, three packets are requested with the dates
            // 2001, 2002 and 2003.
            while (isLast is false)
            {
                var packets = await _smpm.SmpmGetOnePacket<SmpmUl16bMeterPointIdR>(
                    date,
                    (ushort)SmpmUl16bMeterPointIdR.ReadParamNum,
                    ct);

                var (time, isLastPaket) = _smpm.GetDevicePointData(packets);
                isLast = isLastPaket;
                // Pieces are appended in the order they are received, with no separator.
                times.Append(time);
                date = date.AddYears(1);
            }
            return times.ToString();
        }
        catch (Exception)
        {
            _runtime.LogError($"Получено неизвестное значение {nameof(DevicePacketTypes.ST_DEVICE_POINT_DATA)}");
            throw new UnsupportedDataException($"Получено неизвестное значение {nameof(DevicePacketTypes.ST_DEVICE_POINT_DATA)}");
        }
    }

    public async Task<int?> ReadEnergySettingsDirectionNumber(CancellationToken ct)
    {
        try
        {
            // The starting 0 is always overwritten by the decoded count.
            var result = 0;

            var packets = await _smpm.SmpmGetOnePacket<SmpmUl16bEneDirCntR>(
                DateTime.Now,
                (ushort)SmpmUl16bEneDirCntR.ReadParamNum,
                ct);
            result = _smpm.GetEnergyDirectionCount(packets);
            return result;
        }
        catch (Exception)
        {
            _runtime.LogError($"Получено неизвестное значение {nameof(DevicePacketTypes.ST_ENERGY_ACCOUNTING_SETTINGS_DIRECTIONS_NUMBER)}");
            throw new UnsupportedDataException($"Получено неизвестное значение {nameof(DevicePacketTypes.ST_ENERGY_ACCOUNTING_SETTINGS_DIRECTIONS_NUMBER)}");
        }
    }

    public async Task<bool?> ReadEnergySettingsTransformationCoeff(CancellationToken ct)
    {
        try
        {
            var result = false;

            // Requests the same SmpmUl16bEneDirCntR packet as ReadEnergySettingsDirectionNumber,
            // so each call makes its own request. Only the decoder differs, and here it produces a
            // bool.
            var packets = await _smpm.SmpmGetOnePacket<SmpmUl16bEneDirCntR>(
                DateTime.Now,
                (ushort)SmpmUl16bEneDirCntR.ReadParamNum,
                ct);

            result = _smpm.GetEnergySettingsTransformationCoeff(packets);
            return result;
        }
        catch (Exception)
        {
            _runtime.LogError($"Получено неизвестное значение {nameof(DevicePacketTypes.ST_ENERGY_ACCOUNTING_SETTINGS_TRANSFORMATION_COEFFICIENTS)}");
            throw new UnsupportedDataException($"Получено неизвестное значение {nameof(DevicePacketTypes.ST_ENERGY_ACCOUNTING_SETTINGS_TRANSFORMATION_COEFFICIENTS)}");
        }
    }
}
