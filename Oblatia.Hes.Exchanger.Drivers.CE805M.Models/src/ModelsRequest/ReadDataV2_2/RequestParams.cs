/*
 * Holds one read parameter. The format builders cast the channel to uint and encode at most its
 * low three bytes, and convert the time through DT32.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

public class RequestParams
{
    public DataType dataType;
    public Tariffs tariff;
    public int accountingChannel;
    public DateTime fixationTime;

    public RequestParams(DataType dataType, Tariffs tariff, int accountingChannel, DateTime fixationTime)
    {
        this.dataType = dataType;
        this.tariff = tariff;
        this.accountingChannel = accountingChannel;
        this.fixationTime = fixationTime;
    }
}
