/*
 * Exposes a block of localized strings as static read-only properties. Each getter passes one
 * fixed key and resourceCulture to ResourceManager.GetString and returns whatever string comes
 * back. The keys share the EPV_SPODES_ prefix, followed by a dotted numeric code and an underscore
 * suffix. Each property name repeats its key with every dot turned into an underscore, because a
 * C# identifier cannot contain a dot. No getter stores anything or calls another, so the
 * properties can be read in any order; the only state they touch is ResourceManager and
 * resourceCulture, both reached as static members.
 */
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties {
    public partial class Resources {

        /// <summary>
        /// Returns the string stored under EPV_SPODES_0.0.96.11.3.255_38. ResourceManager first
        /// looks the key up in the resources for the culture it is given and falls back toward the
        /// neutral resources when that culture lacks the entry.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_38 {
            get {
                // GetString returns null rather than throwing when no resource entry carries this
                // key, so callers that format or display the result must handle null. Changing the
                // key text here without renaming the entry in the resource data produces exactly
                // that null.
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_38", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_39 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_39", resourceCulture);
            }
        }

        /// <summary>
        /// Properties run in ordinal text order of their names, not numeric order. _4 follows _39
        /// because the character 4 sorts above 3. It precedes _40 because _4 is a prefix of _40 and
        /// the shorter string comes first.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_4 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_4", resourceCulture);
            }
        }

        /// <summary>
        /// Like its neighbours, this getter does a fresh lookup on every read. Nothing here keeps
        /// the returned string, so a caller that reads the property inside a loop repeats the
        /// GetString call each time.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_40 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_40", resourceCulture);
            }
        }

        /// <summary>
        /// The getter does not trim, format or otherwise change the result. Whatever text the
        /// resource entry holds, an empty string included, is returned as it is.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_41 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_41", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_42 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_42", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_43 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_43", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_44 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_44", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_45 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_45", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_46 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_46", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_47 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_47", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_48 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_48", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_49 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_49", resourceCulture);
            }
        }

        /// <summary>
        /// The same text ordering puts _5 between _49 and _50. When searching for a suffix, look
        /// where its digits sort as characters rather than where its number would fall.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_5 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_5", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_50 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_50", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_51 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_51", resourceCulture);
            }
        }

        /// <summary>
        /// The key is a literal fixed at the call site. Renaming this property leaves the key
        /// untouched. Renaming the key leaves callers of the property compiling, but they get null
        /// at run time if the resource entry still carries the old name.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_52 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_52", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_53 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_53", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_54 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_54", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_55 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_55", resourceCulture);
            }
        }

        /// <summary>
        /// The _v2 key is a separate resource entry from EPV_SPODES_0.0.96.11.3.255_55. This getter
        /// never falls back to the plain _55 text, so if the _v2 entry is absent the result is null
        /// even when _55 exists.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_55_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_55_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_56 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_56", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_57 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_57", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_58 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_58", resourceCulture);
            }
        }

        /// <summary>
        /// Suffixes 58 through 69 each come in a plain and a _v2 pair. Neither getter of a pair
        /// refers to the other, so choosing between them is left entirely to whoever reads these
        /// properties.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_58_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_58_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_59 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_59", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_59_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_59_v2", resourceCulture);
            }
        }

        /// <summary>
        /// _6 sits after _59_v2 and before _60. The character 6 sorts above 5, and _6 is a prefix
        /// of _60, so the shorter name comes first.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_6 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_6", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_60 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_60", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_60_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_60_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_61 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_61", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_61_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_61_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_62 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_62", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_62_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_62_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_63 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_63", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_63_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_63_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_64 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_64", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_64_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_64_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_65 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_65", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_65_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_65_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_66 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_66", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_66_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_66_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_67 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_67", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_67_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_67_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_68 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_68", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_68_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_68_v2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_69 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_69", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_69_v2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_69_v2", resourceCulture);
            }
        }

        /// <summary>
        /// Every getter passes the same resourceCulture value. When that value is null,
        /// ResourceManager resolves the key against the current thread's UI culture, so _7 can
        /// return different text on threads running under different UI cultures.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_7 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_7", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_70 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_70", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_71 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_71", resourceCulture);
            }
        }

        /// <summary>
        /// Suffixes 70 to 79 have no _v2 partner. Under this code, only 55 and 58 through 69 have
        /// one.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_72 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_72", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_73 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_73", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_74 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_74", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_75 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_75", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_76 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_76", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_77 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_77", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_78 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_78", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_79 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_79", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_8 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_8", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_80 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_80", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_81 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_81", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_82 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_82", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_83 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_83", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_84 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_84", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_85 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_85", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_86 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_86", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_87 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_87", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_88 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_88", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_89 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_89", resourceCulture);
            }
        }

        /// <summary>
        /// _9 sorts after _89 and before _90. The run for this code continues up to _99 before the
        /// next code starts.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_9 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_9", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_90 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_90", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_91 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_91", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_92 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_92", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_93 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_93", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_94 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_94", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_95 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_95", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_96 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_96", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_97 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_97", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_3_255_98 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_98", resourceCulture);
            }
        }

        /// <summary>
        /// _99 is the last suffix for 0.0.96.11.3.255 in this block. The next property changes the
        /// code's fifth number from 3 to 4.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_3_255_99 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.3.255_99", resourceCulture);
            }
        }

        /// <summary>
        /// Suffixes under 0.0.96.11.4.255 are not contiguous: this block holds 1 to 8 plus 128 and
        /// 129. Any other suffix under this code has no property here.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_4_255_1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.4.255_1", resourceCulture);
            }
        }

        /// <summary>
        /// 128 and 129 sit between 1 and 2. _1 is a prefix of _128 and so comes first, and _129
        /// comes before _2 because the character 1 sorts below 2.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_4_255_128 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.4.255_128", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_4_255_129 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.4.255_129", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_4_255_2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.4.255_2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_4_255_3 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.4.255_3", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_4_255_4 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.4.255_4", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_4_255_5 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.4.255_5", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_4_255_6 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.4.255_6", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_4_255_7 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.4.255_7", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_4_255_8 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.4.255_8", resourceCulture);
            }
        }

        /// <summary>
        /// The 0.0.96.11.5.255 code has only suffixes 1 and 2, and 0.0.96.11.6.255 below has 1
        /// through 4. Each key string is spelled out in full, so no computed key can point at a
        /// suffix outside these sets.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_5_255_1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.5.255_1", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_5_255_2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.5.255_2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_6_255_1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.6.255_1", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_6_255_2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.6.255_2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_6_255_3 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.6.255_3", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_6_255_4 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.6.255_4", resourceCulture);
            }
        }

        /// <summary>
        /// 0.0.96.11.7.255 runs from 1 to 19. In text order, 10 through 19 come straight after 1,
        /// so _2 appears only after _19.
        /// </summary>
        public static string EPV_SPODES_0_0_96_11_7_255_1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_1", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_10 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_10", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_11 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_11", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_12 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_12", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_13 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_13", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_14 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_14", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_15 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_15", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_16 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_16", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_17 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_17", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_18 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_18", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_19 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_19", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_3 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_3", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_4 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_4", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_5 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_5", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_6 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_6", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_7 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_7", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_8 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_8", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_11_7_255_9 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.11.7.255_9", resourceCulture);
            }
        }

        /// <summary>
        /// The 0.0.96.3.0.255 code has suffix 0 and then the powers of two from 1 up to 32768. That
        /// is sixteen powers plus 0, seventeen properties under this code in all.
        /// </summary>
        public static string EPV_SPODES_0_0_96_3_0_255_0 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_0", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_1", resourceCulture);
            }
        }

        /// <summary>
        /// In text order, 1024 follows 1 and precedes 128, because after the shared 1 the character
        /// 0 sorts below 2. The same rule puts 16384 right after 16 and 32768 right after 32.
        /// </summary>
        public static string EPV_SPODES_0_0_96_3_0_255_1024 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_1024", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_128 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_128", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_16 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_16", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_16384 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_16384", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_2", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_2048 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_2048", resourceCulture);
            }
        }

        /// <summary>
        /// 256 comes after 2048 and before 32. After the shared 2, the character 5 sorts above 0,
        /// and 3 then sorts above 2.
        /// </summary>
        public static string EPV_SPODES_0_0_96_3_0_255_256 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_256", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_32 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_32", resourceCulture);
            }
        }

        /// <summary>
        /// Nothing in this getter parses 32768 as a number. The suffix is matched only as text
        /// against the resource entry names.
        /// </summary>
        public static string EPV_SPODES_0_0_96_3_0_255_32768 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_32768", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_4 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_4", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_4096 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_4096", resourceCulture);
            }
        }

        /// <summary>
        /// 512 lands between 4096 and 64 because 5 sorts between 4 and 6. The numeric ranking 8
        /// &lt; 64 &lt; 512 is therefore not the reading order here.
        /// </summary>
        public static string EPV_SPODES_0_0_96_3_0_255_512 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_512", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_64 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_64", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_8 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_8", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_3_0_255_8192 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.3.0.255_8192", resourceCulture);
            }
        }

        /// <summary>
        /// 0.0.96.5.2.255 has a short run of suffixes 0, 1 and 2, the last purely numeric suffixes
        /// in the file. After it, the keys use word suffixes.
        /// </summary>
        public static string EPV_SPODES_0_0_96_5_2_255_0 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.2.255_0", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_5_2_255_1 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.2.255_1", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_5_2_255_2 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.2.255_2", resourceCulture);
            }
        }

        /// <summary>
        /// From here, the code 0.0.96.5.250.255 is followed by a word group and a value name, such
        /// as Bootloader and ApplyingFirmware, instead of a number. The property name is still the
        /// key with its dots replaced by underscores.
        /// </summary>
        public static string EPV_SPODES_0_0_96_5_250_255_Bootloader_ApplyingFirmware {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Bootloader_ApplyingFirmware", resourceCulture);
            }
        }

        /// <summary>
        /// The four Bootloader entries run alphabetically: ApplyingFirmware, Disabled,
        /// DownloadingFirmware, Enabled. Each is an independent GetString call with no shared
        /// lookup logic.
        /// </summary>
        public static string EPV_SPODES_0_0_96_5_250_255_Bootloader_Disabled {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Bootloader_Disabled", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_5_250_255_Bootloader_DownloadingFirmware {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Bootloader_DownloadingFirmware", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_5_250_255_Bootloader_Enabled {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_Bootloader_Enabled", resourceCulture);
            }
        }

        /// <summary>
        /// Initialized comes before InitializedErrorUnknownMeter because it is a prefix of the
        /// longer name.
        /// </summary>
        public static string EPV_SPODES_0_0_96_5_250_255_ControllerInitializationState_Initialized {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_ControllerInitializationState_Initialized", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_5_250_255_ControllerInitializationState_InitializedErrorUnknownMeter {
            get {
                // The key literal is split into two pieces joined with +. C# treats the
                // concatenation of two string constants as one constant, so GetString receives the
                // unbroken key ending in InitializedErrorUnknownMeter. Editing either half changes
                // the key that is looked up.
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_ControllerInitializationState_InitializedErrorUnknownM" +
                        "eter", resourceCulture);
            }
        }

        /// <summary>
        /// CurrentSignalLevel suffixes carry either one number or two joined by an underscore, as
        /// in 101_97. That underscore is part of the key itself, not a replaced dot, so the key and
        /// the property name spell it the same way.
        /// </summary>
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_101_97 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_101_97", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_103_99 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_103_99", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_107_103 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_107_103", resourceCulture);
            }
        }

        /// <summary>
        /// Pairs such as 109_105 keep both numbers in the key, so pairs sharing one number are
        /// still distinct entries. Nothing here merges, compares or parses the two numbers.
        /// </summary>
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_109_105 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_109_105", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_113_109 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_113_109", resourceCulture);
            }
        }

        /// <summary>
        /// 113_109 and 113_111 share their first number but are separate keys. Text ordering places
        /// 109 before 111 because 0 sorts below 1.
        /// </summary>
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_113_111 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_113_111", resourceCulture);
            }
        }

        /// <summary>
        /// The single-number suffixes 59 and 61 sort after every 1xx pair, even though the numbers
        /// are smaller, because the characters 5 and 6 compare above 1.
        /// </summary>
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_59 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_59", resourceCulture);
            }
        }

        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_61 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_61", resourceCulture);
            }
        }

        /// <summary>
        /// Reading this property returns the text for this exact key only. A caller mapping a
        /// measured level to one of these properties must choose the key itself, since no range
        /// check happens here.
        /// </summary>
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_65_61 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_65_61", resourceCulture);
            }
        }

        /// <summary>
        /// Last property of the block. Adding another one means writing a getter with its own
        /// literal key. The matching entry must exist for the culture in use or along its fallback,
        /// or the getter yields null.
        /// </summary>
        public static string EPV_SPODES_0_0_96_5_250_255_CurrentSignalLevel_67_63 {
            get {
                return ResourceManager.GetString("EPV_SPODES_0.0.96.5.250.255_CurrentSignalLevel_67_63", resourceCulture);
            }
        }
    }
}
