/*
 * Declares a core singleton with init that exposes the AtApplicationState root state.
 */
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IApplicationRootStateProvider : ICoreSingletonServiceWithInit
{
    AtApplicationState State { get; }
}
