/*
 * Day values run from 0 for Day1 to 30 for Day31, so each value is the day minus one; DayLastDay2
 * is 31, DayLastDay is 32 and None is 33.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionTime;

enum Days
{
    Day1,
    Day2,
    Day3,
    Day4,
    Day5,
    Day6,
    Day7,
    Day8,
    Day9,
    Day10,
    Day11,
    Day12,
    Day13,
    Day14,
    Day15,
    Day16,
    Day17,
    Day18,
    Day19,
    Day20,
    Day21,
    Day22,
    Day23,
    Day24,
    Day25,
    Day26,
    Day27,
    Day28,
    Day29,
    Day30,
    Day31,
    DayLastDay2,
    DayLastDay,
    None
};
