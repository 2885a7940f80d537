/*
 * Extension checks that throw UnsupportedDataException, with the flag set to true, when a tariff
 * schedule uses tariffs the device does not list, or when limiters name relays the device model
 * lacks. On success they return without changing anything.
 */
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;

public static class ValidationHelpers
{
    public static void ValidateTariffs(this TariffsScheduleDTO tariffsSchedule, IEnumerable<Tariff> supportedTariffs, Device device)
    {
        // Lazy query over every time-of-use in every day profile whose tariff is absent from the
        // supported list; it is enumerated again by Any and by the message join.
        var unsupportedTariffs = tariffsSchedule.TariffsDaysProfiles
            .SelectMany(tdp => tdp.TariffsTimeOfUses
                .Where(ttou => !supportedTariffs.Contains(ttou.Tariff)));

        if (unsupportedTariffs.Any())
        {
            // Distinct names a tariff once even when several time-of-uses use it.
            var unsuppodedTariffStr = string.Join(", ", unsupportedTariffs.Select(ttou => ttou.Tariff).Distinct());
            throw new UnsupportedDataException($"Тарифы [{unsuppodedTariffStr}] не поддерживаются устройством |{device.Id}| {device.DeviceType}", true);
        }
    }

    internal static void ValidateLimiters(this LimiterDTO limiters, DeviceModel deviceModel)
    {
        // None and Expressly are accepted for every device model; the relay type of each available
        // Dio entry is added to them.
        List<RelayTypeForAction> avaiableRelays =
        [
            RelayTypeForAction.None,
            RelayTypeForAction.Expressly
        ];
        avaiableRelays.AddRange(deviceModel.Dios
            .Where(kv => kv.Value.Availability)
            .Select(kv => LimiterConverter.GetRelayType(kv.Key)));

        IEnumerable<RelayTypeForAction> availableRelaysType = avaiableRelays;

        IEnumerable<RelayTypeForAction> unsupportedRelays = limiters.limiters
            .SelectMany(l => new RelayTypeForAction[] { l.ActionUnder ?? default, l.ActionOver })
            .ToHashSet()
            .Except(availableRelaysType);
        
        if (unsupportedRelays.Any())
        {
            var set = string.Join(" ,", unsupportedRelays);
            throw new UnsupportedDataException($"Реле не поддерживаются: [{set}]", true);
        }
    }
}
