namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup
{
    /// <summary>
    /// Описывает индексы групп индикации на ЖКИ счётчика электроэнергии.
    /// </summary>
    /// <remarks>
    /// Дисплей индикации: не более 3 групп
    /// </remarks>
    /// <remarks>
    /// Дисплей профайло: не более 2 групп
    /// </remarks>
    /// <remarks>
    /// Дисплей внщний (ЧТЗ): 1 группа
    /// </remarks>
    /// <remarks>
    /// Строка информации: не более 2 групп
    /// </remarks>
    public record IndicationInGroupsCEx07
    {
        /// <summary>
        /// Группы индикации определяют параметры выводимой на ЖКИ информации по подразделам CEx-07-02..06 ДЛМС.А1.
        /// Для каждого параметра значение от 1 до 16 определяется индексом группы индикации на дисплее.
        /// </summary>
        /// <remarks>
        /// В качестве ключа выступает индекс ячейки, который определяет таблицу в которую пишутся параметры индикации.
        /// </remarks>
        public System.Collections.Generic.Dictionary<IndicationInGroupsSet, string[]> Settings { get; }

        /// <summary>
        /// The caller's dictionary is stored as given, not copied, so later changes to it show
        /// through Settings. Record equality compares it by reference, not by contents.
        /// </summary>
        public IndicationInGroupsCEx07(System.Collections.Generic.Dictionary<IndicationInGroupsSet, string[]>? settings = null)
        {
            // Settings is never null: a null or omitted argument gives each instance its own empty
            // dictionary.
            Settings = settings ?? new System.Collections.Generic.Dictionary<IndicationInGroupsSet, string[]>();
        }
    }
}
