namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.OnOff
{
    /// <summary>
    /// Класс, описывающий запись ON-события журнала
    /// </summary>
    public class OLP_ON_ANSWER(Memory<byte> flags) : LogRecord(flags)
    {
        /// <summary>
        /// Результат проверки содержимого ОЗУ (искажено или нет)
        /// <br>false = OК</br>
        /// <br>true = Искажено</br>
        /// </summary>
        public bool RAMCorrupted
        {
            // Each flag is one bit of Flags. Bits 0, 5, 12 and 13 are not read here. Bit 0 is the
            // ON/OFF selector.
            get { return (Flags & 0x00000002) > 0; }
        }

        /// <summary>
        /// Результат проверки, был ли задан системный таймер (вых. значения?)
        /// <br>false = Время прав. </br>
        /// <br>true = Не задано. </br>
        /// </summary>
        public bool IncorrectTime
        {
            get { return (Flags & 0x00000004) > 0; }
        }

        /// <summary>
        /// Результат проверки интерфейсов на наличее установленных по умолчанию контроллеров
        /// <br>false = Сохранены заданные параметры</br>
        /// <br>true = Применены параметры по умолчанию</br>
        /// </summary>
        public bool DefaultInterfacesParameters
        {
            get { return (Flags & 0x00000008) > 0; }
        }

        /// <summary>
        /// Результат срабатывания WatchDog-таймера (контроллер сторожевого таймера)
        /// </summary>
        public bool WatchDogTimerAllaction
        {
            get { return (Flags & 0x00000010) > 0; }
        }

        /// <summary>
        /// Результат проведения проверки, произошло ли переполнение аппарятурного стека ДЕ
        /// </summary>
        public bool HardwareStackOverflow
        {
            get { return (Flags & 0x00000040) > 0; }
        }

        /// <summary>
        /// Результат проведения проверки, произошло ли разрушение аппарятурного стека ДЕ
        /// </summary>
        public bool HardwareStackCollapse
        {
            get { return (Flags & 0x00000080) > 0; }
        }

        /// <summary>
        /// 1 - ADF - исключение «illegal fetch operation» («неверное обращение к коду программы»). 
        /// Происходит при программировании прерывания обращения к несуществующей странице памяти программ или к странице программ, находящейся в ОЗУ и содержащей но вую версию программы (при автоматическом обновлении ПО).
        /// <br>false - исключение «illegal fetch operation» не сгенерировано</br>
        /// <br>true - исключение «illegal fetch operation» сгенерировано</br>
        /// </summary>
        public bool Exception1
        {
            get { return (Flags & 0x100) > 0; }
        }

        /// <summary>
        /// 1 - STF - исключение «illegal store operation» («нарушение записи»). 
        /// Происходит при программировании прерывания при попытке записи в страницу памяти, недоступной на запись.
        /// <br>false - исключение «illegal store operation» не сгенерировано</br>
        /// <br>true - исключение «illegal store operation» сгенерировано</br>
        /// </summary>
        public bool Exception2
        {
            // The extra leading zero does not change the value: this is 0x200, bit 9.
            get { return (Flags & 0x000000200) > 0; }
        }

        /// <summary>
        /// 1 - ALF - исключение «non-aligned word fetch» («невыровненное слово»). 
        /// Происходит, если адрес команды на исполнение невыровнен (должен быть чётным).
        /// <br>false - исключение «non-aligned word fetch» не сгенерировано</br>
        /// <br>true - исключение «non-aligned word fetch» сгенерировано</br>
        /// </summary>
        public bool Exception3
        {
            get { return (Flags & 0x00000400) > 0; }
        }

        /// <summary>
        /// 1 - ZF - исключение «divide by zero» – «деление на ноль».
        /// Происходит, если пытаемся выполнить команду деления на ноль.
        /// <br>false - исключение «divide by zero» не сгенерировано</br>
        /// <br>true - исключение «divide by zero» сгенерировано</br>
        /// </summary>
        public bool Exception4
        {
            // Bit 11. Bits 8 to 11 are the four exception flags, and several can be set at once.
            get { return (Flags & 0x00000800) > 0; }
        }

        /// <summary>
        /// Результат проверки, был ли прибор перезагружен. 
        /// (При включении прибора, при котором осуществляются проверки сторожевого таймера, ОЗУ и ПЗУ, системного времени и аппаратного стека)
        /// <br>false - прибор не перезагружал</br>
        /// <br>true - прибор перезагружен</br>
        /// </summary>
        public bool FirstStart
        {
            // Bit 14.
            get { return (Flags & 0x00004000) > 0; }
        }

        /// <summary>
        /// Содержимое регистра локального обнаружения напряжения
        /// Если регистр содержит:
        /// <br>false - «0», то это последний сигнал LVD-контроллера,</br>
        /// <br>true - «1»,  то это был первый сигнал (start of wake-up signal).</br>
        /// </summary>
        public bool LVDReset
        {
            get { return (Flags & 0x00008000) > 0; }
        }

        /// <summary>
        /// Резерв
        /// <br>false = нет </br>
        /// <br>true = да</br>
        /// </summary>
        public bool SoftwareRestart
        {
            // Bit 16 is the highest bit read.
            get { return (Flags & 0x00010000) > 0; }
        }
    }
}
