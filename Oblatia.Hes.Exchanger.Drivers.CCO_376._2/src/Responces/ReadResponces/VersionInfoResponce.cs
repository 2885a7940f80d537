namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;

public class VersionInfoResponce
{
    public string Manufacturer { get; set; } = null!;
    public string ChipCode { get; set; } = null!;
    public int Day { get; set; }
    public int Month { get; set; }
    public int Year { get; set; }
    public string FirmwareVersion { get; set; } = null!;

    /// <summary>
    /// Day 5, month 3, year 21 prints "05.03.21". A four-digit year is printed in full.
    /// </summary>
    public override string ToString() => $"{Manufacturer}-{ChipCode} {Day:00}.{Month:00}.{Year:00} {FirmwareVersion}";
}
