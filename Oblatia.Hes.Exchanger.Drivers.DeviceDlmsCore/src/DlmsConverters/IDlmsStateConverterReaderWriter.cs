namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;

/// <summary>
/// Конвертер результатов операций чтения и записи
/// </summary>
internal interface IDlmsStateConverterReaderWriter : IDlmsStateConverterReader, IDlmsStateConverterWriter
{
}
