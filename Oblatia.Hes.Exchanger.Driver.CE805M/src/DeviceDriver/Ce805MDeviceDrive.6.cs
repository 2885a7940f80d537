using Oblatia.Cloud.DataTypeExtension;
using Oblatia.Cloud.Extention.Net;
using Oblatia.Hes.Exchanger.Core.ComunicationObject;
using Oblatia.Hes.Exchanger.Core.CommandModel;
using Oblatia.Hes.Exchanger.Core.Connection;
using Oblatia.Hes.Exchanger.Drivers.BiSync.Logger;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver
{
    /// <summary>
    /// The driver for working with serialization level equipment
    /// с более чем двумя уровнями кодирования
    /// </summary>
    public partial class Ce805MDeviceDrive
    {
        /// <summary>
        /// Operations with the contents of the serializer
        /// </summary>
        public readonly UspdProtocol Protocol = new UspdProtocol();

        
    }
}
