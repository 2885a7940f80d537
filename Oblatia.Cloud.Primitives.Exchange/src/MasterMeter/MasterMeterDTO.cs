using Oblatia.Cloud.Primitives.Exchange.Interfaces;

namespace Oblatia.Cloud.Primitives.Exchange.MasterMeter;

    /// <param name="MasterMode">Режим работы устройства в качестве slave или master</param>
    /// <param name="MasterPort">Порт выступающий в качестве мастра</param>
    /// <param name="SlavePort">Порт выступающий в качестве слейва</param>
    public record MasterMeterDTO(MasterMode MasterMode, Port MasterPort, Port SlavePort);
