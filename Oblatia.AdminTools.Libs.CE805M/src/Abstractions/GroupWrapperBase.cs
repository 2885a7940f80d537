/*
 * Abstract base for objects that hold a Group and a Runtime and run an asynchronous exchange
 * against a PageExchangeContext.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Abstractions;

public abstract class GroupWrapperBase
{
    public Group group { get; protected set; }
    protected Runtime _runtime { get; set; }
    
    public abstract Task Exchange(PageExchangeContext context, CancellationToken ct);
}
