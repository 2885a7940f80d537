/*
 * Base for the read-reply parsers; each derived constructor fills ReadingResults once.
 */
using System.Collections.Generic;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ReadData;

public abstract class FormatReadAnswerAbstract
{
    public List<ResultReadingData> ReadingResults { get; protected set; }
}
