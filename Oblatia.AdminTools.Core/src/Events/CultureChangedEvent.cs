/*
 * A record event that carries a CultureInfo, which is null when none is passed.
 */
using System.Globalization;

namespace Oblatia.AdminTools.Core.Events;

using Oblatia.AdminTools.DataModel;

public record CultureChangedEvent(CultureInfo Culture = null) : IAtEvent;
