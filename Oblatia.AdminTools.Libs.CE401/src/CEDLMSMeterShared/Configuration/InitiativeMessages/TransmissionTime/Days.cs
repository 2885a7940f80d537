namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionTime
{
    /// <summary>
    /// Values are implicit ordinals, so Day1 is 0, Day31 is 30, DayLastDay2 is 31, DayLastDay is 32
    /// and None is 33. Inserting or reordering members shifts every later value.
    /// </summary>
    internal enum Days
    {
        /// <summary>
        /// День- 1
        /// </summary>
        Day1,
        /// <summary>
        /// День- 2
        /// </summary>
        Day2,
        /// <summary>
        /// День- 3
        /// </summary>
        Day3,
        /// <summary>
        /// День- 4
        /// </summary>
        Day4,
        /// <summary>
        /// День- 5
        /// </summary>
        Day5,
        /// <summary>
        /// День- 6
        /// </summary>
        Day6,
        /// <summary>
        /// День- 7
        /// </summary>
        Day7,
        /// <summary>
        /// День- 8
        /// </summary>
        Day8,
        /// <summary>
        /// День- 9
        /// </summary>
        Day9,
        /// <summary>
        /// День- 10
        /// </summary>
        Day10,
        /// <summary>
        /// День- 11
        /// </summary>
        Day11,
        /// <summary>
        /// День- 12
        /// </summary>
        Day12,
        /// <summary>
        /// День- 13
        /// </summary>
        Day13,
        /// <summary>
        /// День- 14
        /// </summary>
        Day14,
        /// <summary>
        /// День- 15
        /// </summary>
        Day15,
        /// <summary>
        /// День- 16
        /// </summary>
        Day16,
        /// <summary>
        /// День- 17
        /// </summary>
        Day17,
        /// <summary>
        /// День- 18
        /// </summary>
        Day18,
        /// <summary>
        /// День- 19
        /// </summary>
        Day19,
        /// <summary>
        /// День- 20
        /// </summary>
        Day20,
        /// <summary>
        /// День- 21
        /// </summary>
        Day21,
        /// <summary>
        /// День- 22
        /// </summary>
        Day22,
        /// <summary>
        /// День- 23
        /// </summary>
        Day23,
        /// <summary>
        /// День- 24
        /// </summary>
        Day24,
        /// <summary>
        /// День- 25
        /// </summary>
        Day25,
        /// <summary>
        /// День- 26
        /// </summary>
        Day26,
        /// <summary>
        /// День- 27
        /// </summary>
        Day27,
        /// <summary>
        /// День- 28
        /// </summary>
        Day28,
        /// <summary>
        /// День- 29
        /// </summary>
        Day29,
        /// <summary>
        /// День- 30
        /// </summary>
        Day30,
        /// <summary>
        /// День- 31
        /// </summary>
        Day31,
        /// <summary>
        /// День- DayLastDay2
        /// </summary>
        DayLastDay2,
        /// <summary>
        /// День- DayLastDay
        /// </summary>
        DayLastDay,
        /// <summary>
        /// Любой день
        /// </summary>
        None
    }
}
