/*
 * Extension methods on IAdminToolsCore that load the AtNet result and walk the devices of each of
 * its objects: one gathers parameters from the device descriptions of the distinct device
 * versions, the other lists devices checked in net mode.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Shared.Specifications;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Core.Extensions
{
    /// <summary>
    /// AdminToolsCore extensions.
    /// </summary>
    public static class AdminToolsCoreExtensions
    {
        /// <summary>
        /// Asynchronously get all network device <see cref="Parameter"/>s.
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        public static async Task<IEnumerable<Parameter>> GetAllNetworkDeviceParametersAsync(this IAdminToolsCore adminToolsCore, Specification<AtNetDevice>? specification = null)
        {
            ArgumentNullException.ThrowIfNull(adminToolsCore, nameof(adminToolsCore));
            var net = await adminToolsCore.Get<AtNet>().ConfigureAwait(false);

            // Returns empty if the response, its Result or Objects is null, or Objects is empty.
            if (net?.Result?.Objects is not { Count: > 0 } objects)
            {
                return Enumerable.Empty<Parameter>();
            }

            var devices = objects.SelectMany(x => x.NetDevices);

            // filter if needed
            if (specification is not null)
            {
                devices = devices.Where(specification.IsSatisfiedBy);
            }

            // One description request per version: five devices on two versions make two Get
            // calls.
            var deviceVersions = devices.Select(x => x.Data.DeviceVersion).Distinct().ToList();

            if (deviceVersions.Count == 0)
            {
                return Enumerable.Empty<Parameter>();
            }

            // Requests run concurrently; responses with no result are dropped and all parameters
            // are flattened without deduplication.
            return (await Task.WhenAll(deviceVersions.Select(adminToolsCore.Get<AtDeviceDescription, DeviceVersion>)))
                .Where(desc => desc?.Result is not null)
                .SelectMany(x => x.Result!.Parameters);
        }

        public static async Task<IEnumerable<AtNetDevice>?> GetNetDevicesAsync(this IAdminToolsCore core)
        {
            var net = await core.Get<AtNet>();

            // Returns null, not empty, when the response, its Result or Objects is null.
            return net?.Result?.Objects?.SelectMany(x => x.NetDevices)
                .Where(x => x.CheckedInNetMode);
        }
    }
}
