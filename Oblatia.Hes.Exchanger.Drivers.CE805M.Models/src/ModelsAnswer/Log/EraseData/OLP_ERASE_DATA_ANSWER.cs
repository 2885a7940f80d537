
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.EraseData
{
    /// <summary>
    /// Чтение записей журнала "стирания данных"
    /// </summary>
    public class OLP_ERASE_DATA_ANSWER(Memory<byte> bytes) : LogRecord(bytes)
    {
        public EraseDataType ErasedDataType
        {
            // The cast to sbyte keeps only the low byte of Flags and reads it as signed. For
            // example, 0xFF becomes -1 before the enum cast.
            get { return (EraseDataType)(sbyte)Flags; }
        }
    }
}
