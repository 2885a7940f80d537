/*
 * Builds the login command with Id 0x02 from a seed received earlier. The payload is one timeout
 * byte followed by an MD5 hash over the seed, the UTF-8 user name and the MD5 of the UTF-8
 * password, concatenated in that order. This gives 17 bytes in all.
 */
using System.Security.Cryptography;
using System.Text;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_LOGIN : CommandAbstract
{
    public string UserName { get; }
    public string Password { get; }
    public byte[] SeedBytes { get; }
    public double SessionTimeout { get; set; }

    public CMD_LOGIN(string username, string password, Memory<byte> seedBytes, double sessionTimeOutSeconds)
    {
        Id = 0x02;
        UserName = username;
        Password = password;
        SeedBytes = seedBytes.ToArray();
        SessionTimeout = sessionTimeOutSeconds;
    }

    public override Memory<byte> ToBytes()
    {
        var list = new List<byte>();
        list.AddRange(SeedBytes);
        list.AddRange(Encoding.UTF8.GetBytes(UserName));
        using var md5 = MD5.Create();
        list.AddRange(md5.ComputeHash(Encoding.UTF8.GetBytes(Password)));
        // The timeout is sent in units of five seconds, truncated toward zero: 300 seconds becomes
        // 60 and 12 seconds becomes 2.
        var outList = new List<byte>() { (byte)(SessionTimeout / 5.0) };
        outList.AddRange(md5.ComputeHash(list.ToArray()));
        return outList.ToArray();
    }

    public static implicit operator Memory<byte>(CMD_LOGIN cmdLogin) =>
        cmdLogin.ToBytes();
}
