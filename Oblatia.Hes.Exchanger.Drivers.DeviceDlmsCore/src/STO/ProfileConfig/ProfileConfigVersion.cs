namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.ProfileConfig;

/// <summary>
/// VERSION блока профилей DLMS_Device.<para />
/// <c>NN</c> - номер версии алгоритма чтения (1 или 2); <c>MM</c> - версия ТУ.
/// </summary>
/// <param name="V2"> Номер версии алгоритма чтения. </param>
/// <param name="V3"> Версия ТУ. </param>
internal record ProfileConfigVersion(string V2, string V3);
