namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Код десятичных приставок Приставка к основной единице измерения для создания ее кратных/дольных значений.
    /// Префиксы SI — это префиксы SI, которые обозначают кратные относительно основной единицы, например, 1 километр = 1000 метров, «кило» — это префикс СИ, который означает 1000.
    /// Эти префиксы также иногда ошибочно называют множителями.
    /// Например, «мега-» в слове мегаджоуль — это префикс, означающий 1 000 000.
    /// </summary>
    public enum MetricPrefix : sbyte
    {
        // Отрицательные части
        Quecoto = -30,

        /// <summary>
        /// 10-27
        /// </summary>
        Ronto = -27,

        /// <summary>
        /// Английская версия 'иокто'
        /// 10-24
        /// </summary>
        Yocto = -24,

        /// <summary>
        /// 10-21
        /// </summary>
        Zepto = -21,

        /// <summary>
        /// Английская версия 'атто'
        /// 10-18
        /// </summary>
        Atto = -18,

        /// <summary>
        /// 10-15
        /// </summary>
        Femto = -15,

        /// <summary>
        /// Английская версия 'пико'
        /// 10-12
        /// </summary>
        Pico = -12,

        /// <summary>
        /// Английская версия 'нано'
        /// 10-9
        /// </summary>
        Nano = -9,

        /// <summary>
        /// Синоним. Единичное устаревшее &#xb5; или архаичное mc(milliyu)
        /// 10-6
        /// </summary>
        Micro = -6,

        /// <summary>
        /// Английская версия 'милли'
        /// 10-3
        /// </summary>
        Milli = -3,

        /// <summary>
        /// 10-2
        /// </summary>
        Canti = -2,

        /// <summary>
        /// 10-1
        /// </summary>
        Deci = -1,

        /// <summary>
        /// Без приставки, которая 10^0
        /// </summary>
        NONE = 0,

        // Положительные части
        /// <summary>
        /// 10^1
        /// </summary>
        Deca = 1,

        /// <summary>
        /// Английская версия 'гекто'
        /// 10^2
        /// </summary>
        Hekto = 2,

        /// <summary>
        /// 10^3
        /// </summary>
        Kilo = 3,

        /// <summary>
        /// 10^6
        /// </summary>
        Mega = 6,

        /// <summary>
        /// 10^9
        /// </summary>
        Giga = 9,

        /// <summary>
        /// 10^12
        /// </summary>
        Tera = 12,

        /// <summary>
        /// 10^15
        /// </summary>
        Peta = 15,

        /// <summary>
        /// 10^18
        /// </summary>
        Exa = 18,

        /// <summary>
        /// 10^21
        /// </summary>
        Zetta = 21,

        /// <summary>
        /// 10^24
        /// </summary>
        Yotta = 24,

        /// <summary>
        /// 10^27
        /// </summary>
        Ronna = 27,

        /// <summary>
        /// 10^30
        /// </summary>
        Quetta = 30
    }
}
