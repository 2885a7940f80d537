using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using System.Collections.Generic;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;

/// <summary>
/// Работа с поддерживаемыми ресурсами
/// </summary>
internal interface IMap
{
    /// <summary>
    /// Загрузить XML
    /// </summary>
    /// <param name="fullPath">Полный путь</param>
    void LoadXml(string fullPath);

    /// <summary>
    /// Получить объект по COSEM
    /// </summary>
    /// <param name="SymbolObject">COSEM</param>
    /// <param name="dlmsObject">Объект MAP</param>
    /// <returns>
    /// <para>true - успешное получение объекта</para>
    /// <para>false - не удачный</para>
    /// </returns>
    bool GetDlmsBySymbolObject(string SymbolObject, out MapObject dlmsObject);

    /// <summary>
    /// Получить объект по COSEM и команде
    /// </summary>
    /// <param name="SymbolObject">COSEM</param>
    /// <param name="command">Команда</param>
    /// <param name="dlmsObject">Объект MAP</param>
    /// <returns>
    /// <para>true - успешное получение объекта</para>
    /// <para>false - не удачный</para>
    /// </returns>
    bool GetDlmsBySymbolObjectByCommand(string SymbolObject, string command, out MapObject dlmsObject);

    /// <summary>
    /// Получить объекты по тегам HES
    /// </summary>
    /// <param name="descriptors">Дескриптор измерений</param>
    /// <param name="dlmsObjects">Объекты MAP</param>
    /// <returns>
    /// <para>true - успешное получение объекта</para>
    /// <para>false - не удачный</para>
    /// </returns>
    bool GetDlmsObjectsByHesObject(IEnumerable<MeasurementDescriptor> descriptors, out List<MapObject> dlmsObjects);

    /// <summary>
    /// Получить объект по функции и аргументу HES
    /// </summary>
    /// <param name="SymbolObject">COSEM</param>
    /// <returns>Объект DLSM&lt;MAP&gt;</returns>
    MapObject DlmsObjectByHes(string SymbolObject);

    /// <summary>
    /// Получить объект по функции и аргументу HES
    /// </summary>
    /// <param name="SymbolObject">COSEM</param>
    /// <param name="command">Команда</param>
    /// <returns>Объект DLSM&lt;MAP&gt;</returns>
    MapObject DlmsObjectByHesByCommand(string SymbolObject, string command);

    /// <summary>
    /// Получить объект по функции и аргументу HES
    /// </summary>
    /// <param name="hesFunction">COSEM</param>
    /// <param name="hesArg">Одиночное значение</param>
    /// <returns>Объект DLMS</returns>
    MapObject.DlmsObject DlmsObjectByHes(string hesFunction, string hesArg);

    /// <summary>
    /// Получить объект по функции и аргументу HES
    /// </summary>
    /// <param name="dataType">Тип данных</param>
    /// <param name="period">
    /// <para>H «Часовые значения» </para>
    /// <para>D «Суточные значения» </para>
    /// <para>M «Месячные значения»</para>
    /// </param>
    /// <param name="dlmsHes">Объект DLMS</param>
    /// <returns>
    /// <para>true - успешное получение объекта</para>
    /// <para>false - не удачный</para>
    /// </returns>
    bool DlmsMeasObjectByHes(string dataType, Cloud.Primitives.Common.Enums.PeriodType? period, out MapObject dlmsHes);
}
