using System.Collections.Generic;
using System.Linq;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Exceptions;

namespace Oblatia.Hes.Exchanger.Drivers.CE100
{
    /// <summary>
    /// OBIS codes (IEC 62056-21 short form C.D.E) of the CE100 states and measurements.
    /// </summary>
    public static class VietnamMap
    {
        private static readonly Dictionary<string, string> _states = new()
        {
            ["ST_SERIAL_NUMBER"] = "C.1.0",
            ["ST_FIRMWARE"] = "0.2.0",
            ["ST_METER_CONSTANT_FOR_ACTIVE_ENERGY"] = "0.3.0",
            // The IEC address is read and written under one code.
            ["ST_ADDRESS_IEC62056_21"] = "0.0.0",
            ["FUNC_SET_ADDRESS_IEC62056_21"] = "0.0.0",
        };

        private static readonly Dictionary<string, string> _measurements = new()
        {
            ["PHT_WAI"] = "1.8.",
            ["PHT_WAE"] = "2.8.",
            ["PHT_U"] = "32.7.0",
            ["PHT_I"] = "31.7.0",
            ["PHT_f"] = "14.7.0",
            ["PHT_cos"] = "13.7.0",
        };

        /// <summary>
        /// The OBIS code of a state, or null when the CE100 has none.
        /// </summary>
        public static string GetStateObisIec(string stateName) => _states.GetValueOrDefault(stateName);

        /// <summary>
        /// The OBIS code of a measurement; an energy register takes its tariff from a tag "T0".."T4"
        /// (T0, or no tag, is the total).
        /// </summary>
        public static string GetMeasObisIec(MeasurementDescriptor descriptor)
        {
            if (!_measurements.TryGetValue(descriptor.PhysType, out var obis))
                throw new UnsupportedDataException($"CE100: {descriptor} is not supported");
            if (!obis.EndsWith('.'))
                return obis;
            var tariff = descriptor.Tags.Values.FirstOrDefault(x => x is ['T', >= '0' and <= '4']);
            return obis + (tariff?[1] ?? '0');
        }
    }
}
