/*
 * Base class for parameter groups that run a device exchange through Handle. Load and Save are
 * optional store hooks that do nothing unless a subclass overrides them, and callers go through
 * HandleAction.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions
{
    public abstract class GroupEx : Group
    {
        public abstract Task Handle(PageExchangeContext context, CancellationToken cancellationToken);
        public virtual void Load(IKeyValueStore store)
        {
        }

        public virtual void Save(IKeyValueStore store)
        {
        }

        /// <summary>
        /// Cancellation and every other exception from Handle are absorbed here, so the returned
        /// task always completes normally. An override of Handle has to report its own failures.
        /// </summary>
        public virtual async Task HandleAction(PageExchangeContext context, CancellationToken cancellationToken)
        {
            try
            {
                await Handle(context,cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
            }

        }

    }
}
