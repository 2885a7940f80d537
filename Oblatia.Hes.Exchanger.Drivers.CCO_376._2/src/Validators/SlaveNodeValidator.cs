/*
 * Accepts slave nodes either as a JSON string or as an existing sequence of SlaveNodeInfo, and
 * returns them as a list. The count must lie between minCount and maxCount, 1 to 20 by default.
 * Every node must be non-null, with an address of 1 to 12 characters that are all digits. Any
 * violation throws ArgumentException with a localized message.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Validators;

/// <summary>
/// Предоставляет методы для парсинга и валидации информации о подчиненных узлах
/// </summary>
public static class SlaveNodeValidator
{
    public static List<SlaveNodeInfo> ParseAndValidate(
        object nodes,
        int minCount = 1,
        int maxCount = 20)
    {
        if (nodes == null)
        {
            throw new ArgumentException(LocalizationHelper.Get("Error_ValidatorArgumentNull"));
        }

        List<SlaveNodeInfo> list;

        if (nodes is string json)
        {
            try
            {
                // The JSON text "null" deserializes to null and is rejected here. That exception
                // is not a JsonException, so it passes the catch below unchanged.
                list = JsonSerializer.Deserialize<List<SlaveNodeInfo>>(json)
                     ?? throw new ArgumentException(LocalizationHelper.Get("Error_ValidatorJsonSerialize"));
            }
            catch (JsonException ex)
            {
                throw new ArgumentException(LocalizationHelper.Get("Error_ValidatorJsonSerialize") + ex.Message, ex);
            }
        }
        else if (nodes is IEnumerable<SlaveNodeInfo> enumerable)
        {
            // Copied once into a list, so the count check and the loop do not enumerate the source
            // twice.
            list = enumerable.ToList();
        }
        else
        {
            throw new ArgumentException(LocalizationHelper.Get("Error_ValidatorInvalidArgument"));
        }

        // With the defaults, an empty list and a list of 21 nodes both fail.
        if (list.Count < minCount || list.Count > maxCount)
        {
            throw new ArgumentException(LocalizationHelper.Get("Error_ValidatorNodesCount"));
        }

        foreach (var node in list)
        {
            if (node == null)
            {
                throw new ArgumentException(LocalizationHelper.Get("Error_ValidatorNodeLength"));
            }

            bool validLength = !string.IsNullOrEmpty(node.Address) &&
                                       node.Address.Length <= 12;

            // char.IsDigit also accepts non-ASCII Unicode digits. For example, "12345" passes, a
            // 13-character address fails on length, and "12A4" fails.
            if (validLength &&
                node.Address.All(char.IsDigit)
              )
            {
                continue;
            }
            throw new ArgumentException(LocalizationHelper.Get("Error_ValidatorNodeLength"));
        }

        return list;
    }
}
