using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE100.Common
{
    /// <summary>
    /// Runs one read, write or command over a list of tree nodes: each node's page, found in the
    /// configuration by its library key, is exchanged through the session in list order and then
    /// saved to the store. An error stops the run and reaches the caller.
    /// </summary>
    internal class ExchangeProcess(CEDeviceConfiguration configuration, IKeyValueStore store, IDeviceSession session,
        DeviceActionType deviceActionType, List<TreeNode> nodes, UpdateProgressDelegate progressUpdate,
        ICEStringLocalizer stringLocalizer, Runtime runtime)
    {
        public async Task Exchange(CancellationToken cancellation = default)
        {
            for (var i = 0; i < nodes.Count; i++)
            {
                // One page reports 50 percent; several report the share done before each page.
                UpdateProgress(nodes[i].Caption, nodes.Count == 1 ? 0.5 : (double)i / nodes.Count);
                await Exchange(nodes[i], cancellation);
            }
        }

        private void UpdateProgress(string action, double progress)
        {
            progressUpdate(new RunningOperationData((byte)Math.Min(progress * 100, 100))
            {
                Name = stringLocalizer[deviceActionType.ToString()],
                CurrentAction = action
            });
        }

        private async Task Exchange(TreeNode node, CancellationToken cancellationToken)
        {
            if (node.PageObj is not Page nodePage ||
                nodePage.GetType().GetCustomAttribute<AtLibraryKeyAttribute>() is not { } key ||
                !configuration.Pages.TryGetValue(key.Value, out var page))
            {
                return;
            }

            // A node holding another instance than the configured page hands over its edits (write)
            // and the checked states of its parameters.
            if (nodePage != page)
            {
                if (deviceActionType == DeviceActionType.Write)
                    CopyParametersValues(nodePage, page);
                foreach (var parameter in page.Groups?.SelectMany(x => x.Parameters) ?? [])
                {
                    parameter.State = nodePage.Groups?.SelectMany(x => x.Parameters)
                        .FirstOrDefault(x => x.Symbol == parameter.Symbol)?.State ?? ParameterState.Normal;
                }
            }

            await session.OpenSoft(cancellationToken);
            await page.Exchange(new PageExchangeContext(deviceActionType, session, nodePage), cancellationToken);
            if (store != null)
                page.Save(store);
        }

        /// <summary>
        /// Values go over by parameter symbol when both sides have as many values of a kind the
        /// target's editor accepts; otherwise a warning is logged and the target is left as it is.
        /// </summary>
        private void CopyParametersValues(Page from, Page to)
        {
            var targets = to.Groups.SelectMany(x => x.Parameters).ToList();
            foreach (var source in from.Groups.SelectMany(x => x.Parameters))
            {
                var target = targets.FirstOrDefault(x => x.Symbol == source.Symbol);
                if (target == null)
                    continue;
                if (target.Values.Count != source.Values.Count ||
                    source.Values.Where((x, i) => !target.Values[i].IsValid(x.Value, out _)).Any())
                {
                    runtime.LogWarning(string.Format(stringLocalizer["WARN_CANT_APPLY_PARAMTER_VALUE"], target.Caption));
                    continue;
                }
                for (var i = 0; i < source.Values.Count; i++)
                    target.Values[i].Value = source.Values[i].Value;
            }
        }
    }
}
