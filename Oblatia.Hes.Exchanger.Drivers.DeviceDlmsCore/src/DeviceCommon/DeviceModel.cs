using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using System.Collections;
using System.Linq;
using Oblatia.Cloud.Primitives;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants;
using System.Collections.Generic;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon
{
    /// <summary>
    /// Describes one meter model: which relay interfaces it has, which ports it can use, and extra
    /// flags. Keys in Dios are the relay code names from DeviceStates, such as LOADRELAY1.
    /// </summary>
    class DeviceModel
    {
        /// <summary>
        /// Словарь, где содержатся доступные интерфейсы телеметрии и управления (ключ = название ДИО, значение его класс)
        /// </summary>
        public Dictionary<string, Dio> Dios { get; } = new Dictionary<string, Dio>();
        /// <summary>
        /// Перечень доступных портов для обмена данными
        /// </summary>
        public HashSet<Port> AvailablePorts { get; }
        /// <summary>
        /// Дополнительная информация по модели устройства
        /// </summary>
        public Dictionary<ModelAdditionalInfo, bool> AdditionalInfo { get; }
        /// <summary>
        /// Описание модели устройтсва
        /// </summary>
        public string ModelDescr { get; }
        /// <summary>
        /// Конструктор устройства с параметрами
        /// </summary>
        /// <param name="dios">Словарь доступных ДИО устройства</param>
        /// <param name="ports">Матрициа доступных интерфейных портов устройства</param>
        /// <param name="modelDescr">Описание модели устройства</param>
        /// <param name="info">Дополнительная информация по модели устройства</param>
        public DeviceModel(Dictionary<string, bool> dios, HashSet<Port> ports, string modelDescr, Dictionary<ModelAdditionalInfo, bool> info)
        {
            // Each availability flag is wrapped in a Dio under the same key. The source dictionary
            // already has unique keys, so Add never meets a duplicate here.
            foreach (KeyValuePair<string, bool> kv in dios)
            {
                Dios.Add(kv.Key, new Dio(kv.Value));
            }
            // The caller's set and info dictionary are stored as given, so later changes the
            // caller makes to them show up in this model.
            AvailablePorts = ports;
            ModelDescr = modelDescr;
            AdditionalInfo = info;
        }

        /// <summary>
        /// Конструктор устройства без параметров
        /// </summary>
        public DeviceModel()
        {
            // The default model lists the load relay and all four signal relays, each marked
            // available.
            Dios = new Dictionary<string, Dio>()
            {
                {DeviceStates.DioLoadRelay1, new Dio(true)},
                {DeviceStates.DioSignalRelay1, new Dio(true)},
                {DeviceStates.DioSignalRelay2, new Dio(true)},
                {DeviceStates.DioSignalRelay3, new Dio(true)},
                {DeviceStates.DioSignalRelay4, new Dio(true)}
            };
            // By default every port is allowed, including Port.Null.
            AvailablePorts = new HashSet<Port>() { Port.Optical, Port.Rs485, Port.Gsm, Port.Null };
            // AdditionalInfo is not assigned by this constructor, so it stays null for a default
            // model.
            ModelDescr = string.Empty;
        }
        /// <summary>
        /// Метод проверки доступности ДИО по имени, либо псевдониму
        /// </summary>
        /// <param name="dioState">название, либо псевдоним</param>
        /// <param name="dioSymbol">Название ДИО, получаемое из псевдонима, либо из имени</param>
        /// <returns>Возвращает правду, если такой ДИО доступен для данного устройства</returns>
        public bool CheckAvailableDios(string dioState, out string dioSymbol)
        {
            // This is a substring match, not an equality check. A state such as
            // "DIO_SIGNALRELAY2_CONTROL_MODE" matches the key SIGNALRELAY2. When several keys
            // match, the first one in dictionary order wins. A null dioState throws.
            var item = Dios.FirstOrDefault(w => dioState.Contains(w.Key));
            // If no key matches, the whole input string is returned as the symbol.
            dioSymbol = item.Equals(default(KeyValuePair<string, Dio>)) ? dioState : item.Key;
            return item.Value != null && item.Value.Availability;
        }
        /// <summary>
        /// Возвращает перечень слов-кодовых имен ДИО устройства, которые доступны, иначе перечень пуст
        /// </summary>
        public IEnumerable<string> GetAvailableDios()
        {
            // The result is lazy, so it is evaluated when enumerated and reflects Dios at that
            // moment.
            return Dios
                .Where(w => w.Value.Availability)
                .Select(s => s.Key);
        }
    }
}
