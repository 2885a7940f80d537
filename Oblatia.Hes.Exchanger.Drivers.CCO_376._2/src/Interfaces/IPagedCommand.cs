namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Interfaces;

/// <summary>
/// Пагинированная команда (ответ приходит несколькими последовательными сообщениями).
/// </summary>
public interface IPagedCommand
{
    /// <summary>Все страницы получены.</summary>
    bool IsComplete { get; }

    /// <summary>Запросить следующую страницу.</summary>
    void NextPage();

    /// <summary>Обнулить состояние.</summary>
    void Reset();

    /// <summary>Ожидаемое количество записей.</summary>
    int TotalCount { get; }

    /// <summary>Сколько уже получено.</summary>
    int ReceivedCount { get; }

    /// <summary>Полные данные.</summary>
    object GetFullResponse();
}
