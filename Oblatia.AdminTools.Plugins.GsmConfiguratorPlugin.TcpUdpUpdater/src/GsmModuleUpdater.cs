/*
 * Drives a module firmware update through a caller-supplied send function. Each request is built
 * by MCPTools and passed to SendData, and the reply bytes go through MCPTools.MCPCheckAnswer,
 * whose decoded values decide the next step. CheckVersion sends the fixed whois request and
 * returns the first six decoded values. SendFirmware takes six numeric fields from the file name
 * and sends an init packet that declares the part count. After acceptance it streams the file one
 * part per request, waits for each acknowledgement and reports progress after each one.
 */
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.TcpUdpUpdater
{
    public class GsmModuleUpdater
    {
        /// <summary>
        /// Sends one request and awaits the reply bytes; both methods treat a null or empty reply
        /// as no answer.
        /// </summary>
        public delegate Task<byte[]> SendDataDelegate(byte[] data);

        public GsmModuleUpdater.SendDataDelegate? SendData { get; set; }

        public int UdpPort { get; set; } = 33333;
        public enum UpdateResults
        {
            Success,
            InitFailVersion,
            InitFailModuleType,
            InitFailBusy,
            InitFailUnknown,
            UpdateFail,
            NoFile,
            WrongFileName,
            FileIsEmpty,
            NoInitResponce,
            NotWhois,
            Canceled
        }

        /// <summary>
        /// Receives the zero-based index of the part just acknowledged and the total part count, so
        /// with 4 parts the last call is (3, 4).
        /// </summary>
        public delegate void UpdateProgressDelegate(int currentStep, int stepCount);

        /// <summary>
        /// The default handler does nothing, so callers need not set one; the call site also
        /// tolerates null through ?.Invoke.
        /// </summary>
        public UpdateProgressDelegate? UpdateProgress { get; set; } = (int a, int b) => 
        {
            return;
        };


        public GsmModuleUpdater(SendDataDelegate sendData)
        {
            SendData = sendData;
        }

        /// <summary>
        /// Returns the six whois values, or an empty array on a null or empty reply or on any reply
        /// MCPCheckAnswer did not decode as whois.
        /// </summary>
        public async Task<ushort[]> CheckVersion()
        {
            byte[]? res = await SendData(MCPTools.GetWhoisPacket());
            if (res == null)
            {
                return [];
            }
            if (res.Length > 0)
            {
                CheckResult checkResult = MCPTools.MCPCheckAnswer(res);
                // A failed frame check also leaves Data empty, so it ends up on the "NOT WHOIS
                // ANSWER" path too.
                if (checkResult.Data.Length >= 6)
                {
                    return checkResult.Data.Take(6).ToArray();
                }
                else
                {
                    Console.WriteLine("NOT WHOIS ANSWER");
                    return [];
                }
            }
            return [];
        }

        public async Task<UpdateResults> SendFirmware(string filePath,  CancellationToken token)
        {
            try
            {
                // Part size defaults to 256 bytes and becomes 1024 only when the third name field
                // is 8420.
                int partSize = 256;
                if (!File.Exists(filePath))
                {
                    return UpdateResults.NoFile;
                }
                List<string> skopList = [];
                // The name split on dots must give exactly seven pieces; the last (the extension)
                // is dropped, so "1.2.8420.4.5.6.bin" yields fields 1,2,8420,4,5,6 and 1024-byte
                // parts.
                string[] fileParts = new FileInfo(filePath).Name.Split(".");
                if (fileParts.Length == 7)
                {
                    skopList = [.. fileParts.SkipLast(1)];
                    if (skopList[2] == "8420")
                    {
                        partSize = 1024;
                    }
                    if (skopList[2] == "8610")
                    {
                        partSize = 256;
                    }
                    int fileLength = (int)new FileInfo(filePath).Length;
                    // Rounds up: a 3000-byte file in 1024-byte parts gives 2.93 and so 3 parts; an
                    // empty file gives 0 and returns FileIsEmpty.
                    ushort partCount = (ushort)double.Ceiling((double)fileLength / partSize);
                    if (partCount > 0)
                    {
                        
                        // Each field goes through Convert.ToUInt16, which throws on non-numeric
                        // text, and that exception is not caught here.
                        byte[] initPacket = MCPTools.GetBtlInitPacket([.. skopList.Select(x => Convert.ToUInt16(x))], partCount);
                        byte[]? initResult = await SendData(initPacket);
                        if (initResult != null && initResult.Length>0)
                        {
                            CheckResult initCheck = MCPTools.MCPCheckAnswer(initResult);
                            // Empty Data means the reply failed the frame check or carried a
                            // command that decodes no values.
                            if (initCheck.Data.Length == 0)
                            {
                                return UpdateResults.InitFailUnknown;
                            }
                            // An init status byte of 0 means the module accepted the upload; any
                            // other value maps to one of the InitFail results below.
                            if (initCheck.Data[0] == 0)
                            {
                                Thread.Sleep(500);
                                Console.WriteLine($"BTL Start uploading, parts:{partCount}");
                                using FileStream fstream = File.OpenRead(filePath);
                                for (int i=0; i<partCount;i++)
                                {
                                    // Cancellation is checked before each part; the catch below
                                    // rethrows a new OperationCanceledException, so callers see
                                    // cancellation without the original token.
                                    token.ThrowIfCancellationRequested();
                                    Thread.Sleep(200);
                                    byte[] buffer = new byte[partSize];
                                    // With throwOnEndOfStream false the final read may return
                                    // fewer bytes: 3000 bytes in 1024-byte parts are sent as 1024,
                                    // 1024 and 952.
                                    int readedLength =  fstream.ReadAtLeast(buffer, partSize, false);
                                    byte[] partData = buffer.Take(readedLength).ToArray();
                                    // Nothing left to read ends the loop early, and the method
                                    // still returns Success.
                                    if (partData.Length == 0)
                                    {
                                        break;
                                    }
                                    byte[] partPacket = MCPTools.GetBtlPartPacket((ushort)i, partData);
                                    byte[]? partResult = await SendData(partPacket);
                                    if (partResult == null || partResult.Length == 0)
                                    {
                                        return UpdateResults.UpdateFail;
                                    }
                                    CheckResult checkPartResult = MCPTools.MCPCheckAnswer(partResult);
                                    // A part counts as acknowledged only with SUCCESS status and a
                                    // first value of 1; FirstOrDefault yields 0 on empty Data,
                                    // which fails the update.
                                    if (checkPartResult.Status == CheckResult.CheckResults.SUCCESS && checkPartResult.Data.FirstOrDefault() == 1)
                                    {
                                        UpdateProgress?.Invoke(i, partCount);
                                    }
                                    else
                                    {
                                        return UpdateResults.UpdateFail;
                                    }
                                }
                                
                                return UpdateResults.Success;
                            }
                            else
                            {
                                UpdateResults updateResult;
                                switch (initCheck.Data[0])
                                {
                                    case 0x01:
                                        updateResult = UpdateResults.InitFailBusy;
                                        break;
                                    case 0x02:
                                        updateResult = UpdateResults.InitFailVersion;
                                        break;
                                    case 0x03:
                                        updateResult = UpdateResults.InitFailModuleType;
                                        break;
                                    default:
                                        updateResult = UpdateResults.InitFailUnknown;
                                        break;
                                }
                                return updateResult;
                            }
                        }
                        else
                        {
                            return UpdateResults.NoInitResponce;
                        }
                    }
                    else
                    {
                        return UpdateResults.FileIsEmpty;
                    }
                }
                else
                {
                    return UpdateResults.WrongFileName;
                }
                           
                
            }
            catch (OperationCanceledException) { throw new OperationCanceledException(); }
            
        }
    }
}
