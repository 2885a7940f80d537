using System;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map
{
    /// <summary>
    /// Тип элемента карты
    /// </summary>
    public enum InfoType
    {
        /// <summary>
        /// Атрибут
        /// </summary>
        Attribute,
        /// <summary>
        /// Метод
        /// </summary>
        Method,
        /// <summary>
        /// Шаблон capture, блок захвата
        /// </summary>
        Capture,
        /// <summary>
        /// Коэффициент для профиля capture
        /// </summary>
        ProfileScaler
    }

    /// <summary>
    /// Kind of access a map property uses: sequential reads or a capture block.
    /// </summary>
    internal enum PropType
    {
        readSeq,
        capture
    }
}
