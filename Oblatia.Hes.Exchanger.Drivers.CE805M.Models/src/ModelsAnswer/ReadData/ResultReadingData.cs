/*
 * Holds one decoded reading as six public mutable fields, filled by the format 10, 11 and 12
 * parsers. The constructor copies each argument unchanged; nothing is validated or converted here.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ReadData;

public class ResultReadingData
{
    public DataType dataType;
    public Tariffs tariff;
    /// <summary>
    /// The channel is 20 bits wide in format 10 and 24 bits wide in formats 11 and 12.
    /// </summary>
    public int accountingChannel;
    public DateTime fixationTime;
    public DataStatus dataStatus;
    public double data;


    public ResultReadingData(DataType dataType, Tariffs tariff, int accountingChannel, DateTime fixationTime, DataStatus dataStatus, double data)
    {
        this.dataType = dataType;
        this.tariff = tariff;
        this.accountingChannel = accountingChannel;
        this.fixationTime = fixationTime;
        this.dataStatus = dataStatus;
        this.data = data;
    }
}
