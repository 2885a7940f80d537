/*
 * Holds a two-part version as integers together with the text it was built from. It provides range
 * checks, factory helpers, random generation inside a range, and equality against other instances
 * or dotted strings. Ordering compares Major first and then Minor. An upper bound of 0.0 means the
 * range has no upper limit. The string operators parse their string with the single-string
 * constructor and compare only the numbers.
 */
using System;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils
{
    public class ModuleVers
    {
        #region Properties
        public int Major { get; private set; }
        public int Minor { get; private set; }
        public string MajorString { get; private set; }
        public string MinorString { get; private set; }
        #endregion
        #region Constructors

        /// <summary>
        /// Конструктор класса </summary>
        /// <param name="major">Основная версия</param>/// 
        /// <param name="minor">Дополнительная версия</param>

        public ModuleVers(int major, int minor)
        {
            this.Major = major;
            this.Minor = minor;
            this.MajorString = major.ToString();
            this.MinorString = minor.ToString();
        }

        /// <summary>
        /// Конструктор класса </summary>
        /// <param name="major">Основная версия</param>/// 
        /// <param name="minor">Дополнительная версия</param>
        public ModuleVers(string major, string minor)
        {
            int MajorTemp;
            // Text that fails to parse becomes 0, and the string properties are rebuilt from the
            // parsed numbers, so "07" yields MajorString "7".
            int.TryParse(major, out MajorTemp);
            this.Major = MajorTemp;
            int MinorTemps;
            int.TryParse(minor, out MinorTemps);
            this.Minor = MinorTemps;
            this.MajorString = MajorTemp.ToString();
            this.MinorString = MinorTemps.ToString();
        }

        /// <summary>
        /// Конструктор класса </summary>
        /// <param name="vers">Версия в виде строки</param>
        public ModuleVers(string vers)
        {
            string[] buf = vers.Split('.');
            // Only text with exactly two dot-separated parts is accepted. Otherwise the numbers
            // stay 0 and the strings stay null, which makes ToString return ".". The parts are
            // kept verbatim, so "1.x" has Minor 0 but MinorString "x".
            if (buf.Length == 2)
            {
                int MajorTemp;
                int.TryParse(buf[0], out MajorTemp);
                this.Major = MajorTemp;
                int MinorTemps;
                int.TryParse(buf[1], out MinorTemps);
                this.Minor = MinorTemps;
                this.MajorString = buf[0];
                this.MinorString = buf[1];
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Функция проверяет, входит ли в указанный диапазон данная версия
        /// </summary>
        /// <param name="check">Проверяемая версия</param>
        /// <param name="versFrom">Нижняя граница диапазона (включительно)</param>
        /// <param name="versBefore">Верхняя граница диапазона (исключительно)</param>
        public static bool CheckOnEntry(ModuleVers check, ModuleVers versFrom, ModuleVers versBefore)
        {
            // With no upper limit, only the inclusive lower bound applies. Otherwise the upper
            // bound is exclusive: with range 2.1 to 3.0, version 2.3 passes and 3.0 fails.
            if ((versBefore.Major == 0) && (versBefore.Minor == 0))
            {
                if (check.Major > versFrom.Major)
                {
                    return true;
                }
                else
                {
                    if (check.Major == versFrom.Major)
                    {
                        if (check.Minor >= versFrom.Minor)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            if ((check.Major > versFrom.Major) || ((check.Major == versFrom.Major) && (check.Minor >= versFrom.Minor)))
            {
                if ((check.Major < versBefore.Major) || ((check.Major == versBefore.Major) && (check.Minor < versBefore.Minor)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Функция проверяет, входит ли в указанный диапазон данный диапазон версий
        /// </summary>
        /// <param name="checkFrom">Нижняя граница проверяемого диапазона</param>
        /// <param name="checkBefore">Верхняя граница проверяемого диапазона</param>
        /// <param name="versFrom">Нижняя граница диапазона (включительно)</param>
        /// <param name="versBefore">Верхняя граница диапазона (включительно)</param>
        public static bool CheckOnEntry(ModuleVers checkFrom, ModuleVers checkBefore, ModuleVers versFrom, ModuleVers versBefore)
        {
            // Only the range's endpoints are compared, the start against versFrom inclusively; for
            // example, range 1.2-1.8 inside 1.0-2.0 returns true.
            bool onEntryFrom = (checkFrom.Major > versFrom.Major) || ((checkFrom.Major == versFrom.Major) && (checkFrom.Minor >= versFrom.Minor));
            if ((versBefore.Major == 0) && (versBefore.Minor == 0))
            {
                return onEntryFrom;
            }
            // Unlike the three-argument overload, this upper comparison is inclusive.
            bool onEntryBefore = (checkBefore.Major < versBefore.Major) || ((checkBefore.Major == versBefore.Major) && (checkBefore.Minor <= versBefore.Minor));
            return onEntryFrom && onEntryBefore;
        }
        #endregion

        public static ModuleVers[] CreateVersRange(string versFrom, string versBefore)
        {
            ModuleVers[] Result = {CreateVers(versFrom),
                                       CreateVers(versBefore)};
            return Result;
        }
        public static ModuleVers CreateVers(string vers)
        {
            return new ModuleVers(vers);
        }
        public static ModuleVers CreateVers(string major, string minor)
        {
            return new ModuleVers(major, minor);
        }
        public static ModuleVers CreateVers(int major, int minor)
        {
            return new ModuleVers(major, minor);
        }

        /// <summary>
        /// Функция создаёт случайную версию в указанном диапазоне
        /// </summary>
        /// <param name="versFrom">Версия, задающая минимум диапазона (включительно)</param>
        /// <param name="versBefore">Версия, задающая максимум диапазона (исключительно)</param>
        public static ModuleVers CreateRandomVersFromDiap(string versFrom, string versBefore)
        {
            // A fresh Random is created on every call.
            Random random = new Random();
            ModuleVers from = CreateVers(versFrom);
            ModuleVers before = CreateVers(versBefore);
            if ((before.Major == 0) && (before.Minor == 0))
            {
                // Major and minor are drawn independently, each from the lower bound's value up to
                // 999, because Next excludes its upper argument.
                return CreateVers(random.Next(from.Major, 1000), random.Next(from.Minor, 1000));
            }
            // With equal majors the minor part is drawn between the two bounds' minor parts;
            // otherwise the major is drawn below the upper major and the minor up to 999. Equal
            // bounds make Next return the bound itself, and a lower bound above the upper one throws.
            if (from.Major == before.Major)
            {
                return CreateVers(from.Major, random.Next(from.Minor, before.Minor));
            }
            int major = random.Next(from.Major, before.Major);
            // When the drawn major equals the lower major, the minor starts at the lower minor so
            // the result stays at or above versFrom. For example, from 2.5 before 4.0 gives major
            // 2 with minor 5-999, or major 3 with minor 0-999.
            int minor = (major == from.Major) ? random.Next(from.Minor, 1000) : random.Next(0, 1000);
            return CreateVers(major, minor);
        }

        public override string ToString()
        {
            // Joins the stored strings, so a version built from "1.05" prints as "1.05" even
            // though Minor is 5.
            return this.MajorString + "." + this.MinorString;
        }

        public static bool operator ==(ModuleVers MV1, string MV2)
        {
            // Only Major and Minor are compared, so "1.05" equals a version built from "1.5".
            ModuleVers MVb = new ModuleVers(MV2);
            if ((MV1.Major == MVb.Major) && (MV1.Minor == MVb.Minor))
            {
                return true;
            }
            return false;
        }
        public static bool operator !=(ModuleVers MV1, string MV2)
        {
            ModuleVers MVb = new ModuleVers(MV2);
            if ((MV1.Major == MVb.Major) && (MV1.Minor == MVb.Minor))
            {
                return false;
            }
            return true;
        }
        public static bool operator ==(string MV1, ModuleVers MV2)
        {
            ModuleVers MVb = new ModuleVers(MV1);
            if ((MV2.Major == MVb.Major) && (MV2.Minor == MVb.Minor))
            {
                return true;
            }
            return false;
        }
        public static bool operator !=(string MV1, ModuleVers MV2)
        {
            ModuleVers MVb = new ModuleVers(MV1);
            if ((MV2.Major == MVb.Major) && (MV2.Minor == MVb.Minor))
            {
                return false;
            }
            return true;
        }
        public static bool operator ==(ModuleVers MV1, ModuleVers MV2)
        {
            if ((MV1.Major == MV2.Major) && (MV1.Minor == MV2.Minor))
            {
                return true;
            }
            return false;
        }
        public static bool operator !=(ModuleVers MV1, ModuleVers MV2)
        {
            if ((MV1.Major == MV2.Major) && (MV1.Minor == MV2.Minor))
            {
                return false;
            }
            return true;
        }
    }
}
