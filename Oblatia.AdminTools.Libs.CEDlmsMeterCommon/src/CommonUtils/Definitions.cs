/*
 * Holds a fixed table of PhysTypeDefinition instances and resolves a PhysType enum value to one of
 * them by name. Each table entry is a public static readonly field of the nested PhysTypes class.
 * GetDefinition turns the enum value into its member name and uses reflection to read the public
 * static field with exactly that name. The enum member names and the field names are therefore the
 * only link between the two, and they must match character for character, including case. All
 * fields are built once, in declaration order, when PhysTypes is first initialized. Every lookup
 * then returns those same shared instances, and a name with no matching field fails at run time as
 * an ArgumentException rather than at compile time.
 */
using System;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils
{
	/// <summary>
	/// Only contains the nested PhysTypes class, so callers reach the table and the lookup as
	/// Definitions.PhysTypes.
	/// </summary>
	public static class Definitions
	{
		/// <summary>
		/// PhysTypes is not declared static, but every member shown is static. GetDefinition
		/// searches only typeof(PhysTypes), so a definition declared on Definitions or on any other
		/// class is never found by it. No field initializer reads another field, so moving rows
		/// around changes no value and no lookup result.
		/// </summary>
		public class PhysTypes
		{
			/// <summary>
			/// Resolves physType to its table entry. For example, PhysType.U_PhaseA becomes the
			/// string "U_PhaseA", which finds the field U_PhaseA, and that field holds the instance
			/// built with "PHT_U", "MEAS_U_VOLT", "PHT_U_PHASE_A", "PHT_U_PHASE_A.short", true and
			/// "PHASE_A". The key is the field name, not the first constructor string: I, I_PhaseA,
			/// I_PhaseB and I_PhaseC all pass "PHT_I" first, yet they are four separate entries.
			/// Each call repeats the reflection lookup, because nothing here caches the result.
			/// </summary>
			public static PhysTypeDefinition GetDefinition(PhysType physType)
			{
				// For a defined value, Enum.ToString yields the member name. For a value with no
				// named member it yields the number instead, such as "42", which matches no field
				// and ends in the exception below. If two PhysType members share one numeric
				// value, ToString may return either name, so each of those names needs its own
				// field.
				string fieldName = physType.ToString();
				// The flags include no IgnoreCase, so "Cos" would not find the field cos. The
				// lookup can fail in two ways: GetField returns null when no public static field
				// has the name, and the ?. then stops the chain, or the field holds something that
				// is not a PhysTypeDefinition and as yields null. Either null reaches ?? and
				// throws an ArgumentException naming the value. GetValue(null) works because the
				// field is static. Reading it can run the class's field initializers, so an
				// exception from any PhysTypeDefinition constructor surfaces from this call
				// instead of the ArgumentException.
				return typeof(PhysTypes).GetField(fieldName, BindingFlags.Static | BindingFlags.Public)?.GetValue(null) as PhysTypeDefinition
					?? throw new ArgumentException($"Not found definition for {physType}");
			}

			/// <summary>
			/// Rows from here down to Uc_Ua share a layout worth keeping when adding new ones. The
			/// third and fourth arguments are either both null or both set, and when set, the
			/// fourth is the third with ".short" appended. The sixth argument is non-null only on
			/// the _PhaseA, _PhaseB and _PhaseC rows. Wai and Wae share the second string
			/// "MEAS_U_WATT_HOUR" and differ only in the first string.
			/// </summary>
			public static readonly PhysTypeDefinition Wai = new PhysTypeDefinition("PHT_WAI", "MEAS_U_WATT_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wae = new PhysTypeDefinition("PHT_WAE", "MEAS_U_WATT_HOUR", null, null, true, null);
			/// <summary>
			/// Wri and Wre pair up the same way on "MEAS_U_VOLT_AMPERE_REACTIVE_HOUR", with the
			/// same null, null, true, null tail as Wai and Wae.
			/// </summary>
			public static readonly PhysTypeDefinition Wri = new PhysTypeDefinition("PHT_WRI", "MEAS_U_VOLT_AMPERE_REACTIVE_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wre = new PhysTypeDefinition("PHT_WRE", "MEAS_U_VOLT_AMPERE_REACTIVE_HOUR", null, null, true, null);
			/// <summary>
			/// Wi and We complete the three pairs, sharing "MEAS_U_VOLT_AMPERE_HOUR". Their first
			/// strings "PHT_WI" and "PHT_WE" are the upper-cased field names.
			/// </summary>
			public static readonly PhysTypeDefinition Wi = new PhysTypeDefinition("PHT_WI", "MEAS_U_VOLT_AMPERE_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition We = new PhysTypeDefinition("PHT_WE", "MEAS_U_VOLT_AMPERE_HOUR", null, null, true, null);
			/// <summary>
			/// WlPwrLn and WlTr keep mixed case in their first strings ("PHT_WlPwrLn"), unlike the
			/// upper-cased "PHT_WAI" above. No single rule derives the first string from the field
			/// name in this part of the table, so copy it exactly rather than generating it.
			/// </summary>
			public static readonly PhysTypeDefinition WlPwrLn = new PhysTypeDefinition("PHT_WlPwrLn", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition WlTr = new PhysTypeDefinition("PHT_WlTr", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition I = new PhysTypeDefinition("PHT_I", "MEAS_U_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition I0 = new PhysTypeDefinition("PHT_I0", "MEAS_U_AMPERE", null, null, true, null); 
			/// <summary>
			/// The three phase rows reuse the total's first and second strings, here "PHT_I" and
			/// "MEAS_U_AMPERE". Each adds a third string built as the first plus "_PHASE_A" (or _B,
			/// _C), its ".short" twin, and a sixth string "PHASE_A" (or _B, _C). U, S, P, Q, cos,
			/// tg and I_U repeat exactly this pattern, so a new phase row should follow it too.
			/// </summary>
			public static readonly PhysTypeDefinition I_PhaseA = new PhysTypeDefinition("PHT_I", "MEAS_U_AMPERE", "PHT_I_PHASE_A", "PHT_I_PHASE_A.short", true, "PHASE_A");
			public static readonly PhysTypeDefinition I_PhaseB = new PhysTypeDefinition("PHT_I", "MEAS_U_AMPERE", "PHT_I_PHASE_B", "PHT_I_PHASE_B.short", true, "PHASE_B");
			public static readonly PhysTypeDefinition I_PhaseC = new PhysTypeDefinition("PHT_I", "MEAS_U_AMPERE", "PHT_I_PHASE_C", "PHT_I_PHASE_C.short", true, "PHASE_C");
			/// <summary>
			/// The U total has null third, fourth and sixth arguments, like I. Its phase rows below
			/// differ from it only in those three arguments.
			/// </summary>
			public static readonly PhysTypeDefinition U = new PhysTypeDefinition("PHT_U", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition U_PhaseA = new PhysTypeDefinition("PHT_U", "MEAS_U_VOLT", "PHT_U_PHASE_A", "PHT_U_PHASE_A.short", true, "PHASE_A");
			public static readonly PhysTypeDefinition U_PhaseB = new PhysTypeDefinition("PHT_U", "MEAS_U_VOLT", "PHT_U_PHASE_B", "PHT_U_PHASE_B.short", true, "PHASE_B");
			public static readonly PhysTypeDefinition U_PhaseC = new PhysTypeDefinition("PHT_U", "MEAS_U_VOLT", "PHT_U_PHASE_C", "PHT_U_PHASE_C.short", true, "PHASE_C");
			/// <summary>
			/// The fifth argument is false for this cos block. It is also false for the tg block,
			/// the I_U block, IDiff, IDiffRel, and Ua_Ub, Ub_Uc and Uc_Ua. Every other row in the
			/// table passes true, including cos_L0_min through cos_N_max further down, which share
			/// the cos prefix but not this flag.
			/// </summary>
			public static readonly PhysTypeDefinition cos = new PhysTypeDefinition("PHT_cos", "MEAS_U_NONE", null, null, false, null);
			public static readonly PhysTypeDefinition cos_PhaseA = new PhysTypeDefinition("PHT_cos", "MEAS_U_NONE", "PHT_cos_PHASE_A", "PHT_cos_PHASE_A.short", false, "PHASE_A");
			public static readonly PhysTypeDefinition cos_PhaseB = new PhysTypeDefinition("PHT_cos", "MEAS_U_NONE", "PHT_cos_PHASE_B", "PHT_cos_PHASE_B.short", false, "PHASE_B");
			public static readonly PhysTypeDefinition cos_PhaseC = new PhysTypeDefinition("PHT_cos", "MEAS_U_NONE", "PHT_cos_PHASE_C", "PHT_cos_PHASE_C.short", false, "PHASE_C");
			/// <summary>
			/// cosMin, cosMax and cosAvg set the third argument equal to the first ("PHT_cosMin")
			/// instead of leaving it null, and they set no sixth argument. The same
			/// third-equals-first layout holds for tgMin, tgMax, tgAvg, SMinPeriod, SMaxPeriod,
			/// PMin, PMax, PMinPeriod, PMaxPeriod, PavgMonth, PavgMonthPeak and PmaxDayPeak.
			/// </summary>
			public static readonly PhysTypeDefinition cosMin = new PhysTypeDefinition("PHT_cosMin", "MEAS_U_NONE", "PHT_cosMin", "PHT_cosMin.short", false, null);
			public static readonly PhysTypeDefinition cosMax = new PhysTypeDefinition("PHT_cosMax", "MEAS_U_NONE", "PHT_cosMax", "PHT_cosMax.short", false, null);
			public static readonly PhysTypeDefinition cosAvg = new PhysTypeDefinition("PHT_cosAvg", "MEAS_U_NONE", "PHT_cosAvg", "PHT_cosAvg.short", false, null);
			/// <summary>
			/// The tg block has the same layout as the cos block above it. All seven rows pass a
			/// "PHT_tg" first string, "MEAS_U_NONE" and a false fifth argument.
			/// </summary>
			public static readonly PhysTypeDefinition tg = new PhysTypeDefinition("PHT_tg", "MEAS_U_NONE", null, null, false, null);
			public static readonly PhysTypeDefinition tg_PhaseA = new PhysTypeDefinition("PHT_tg", "MEAS_U_NONE", "PHT_tg_PHASE_A", "PHT_tg_PHASE_A.short", false, "PHASE_A");
			public static readonly PhysTypeDefinition tg_PhaseB = new PhysTypeDefinition("PHT_tg", "MEAS_U_NONE", "PHT_tg_PHASE_B", "PHT_tg_PHASE_B.short", false, "PHASE_B");
			public static readonly PhysTypeDefinition tg_PhaseC = new PhysTypeDefinition("PHT_tg", "MEAS_U_NONE", "PHT_tg_PHASE_C", "PHT_tg_PHASE_C.short", false, "PHASE_C");
			/// <summary>
			/// As with cosMin through cosAvg, the third string repeats the first, and the fourth is
			/// that string plus ".short".
			/// </summary>
			public static readonly PhysTypeDefinition tgMin = new PhysTypeDefinition("PHT_tgMin", "MEAS_U_NONE", "PHT_tgMin", "PHT_tgMin.short", false, null);
			public static readonly PhysTypeDefinition tgMax = new PhysTypeDefinition("PHT_tgMax", "MEAS_U_NONE", "PHT_tgMax", "PHT_tgMax.short", false, null);
			public static readonly PhysTypeDefinition tgAvg = new PhysTypeDefinition("PHT_tgAvg", "MEAS_U_NONE", "PHT_tgAvg", "PHT_tgAvg.short", false, null);
			/// <summary>
			/// f is the only row that passes "MEAS_U_HERTZ". The later F_min through F_max rows
			/// pass "MEAS_U_NONE", so they do not share f's second string.
			/// </summary>
			public static readonly PhysTypeDefinition f = new PhysTypeDefinition("PHT_f", "MEAS_U_HERTZ", null, null, true, null);
			/// <summary>
			/// The S block has the same shape as the P and Q blocks: a total row, three phase rows,
			/// then rows whose names end in Min/Max and Period. Every row in it passes
			/// "MEAS_U_VOLT_AMPERE".
			/// </summary>
			public static readonly PhysTypeDefinition S = new PhysTypeDefinition("PHT_S", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_PhaseA = new PhysTypeDefinition("PHT_S", "MEAS_U_VOLT_AMPERE", "PHT_S_PHASE_A", "PHT_S_PHASE_A.short", true, "PHASE_A");
			public static readonly PhysTypeDefinition S_PhaseB = new PhysTypeDefinition("PHT_S", "MEAS_U_VOLT_AMPERE", "PHT_S_PHASE_B", "PHT_S_PHASE_B.short", true, "PHASE_B");
			public static readonly PhysTypeDefinition S_PhaseC = new PhysTypeDefinition("PHT_S", "MEAS_U_VOLT_AMPERE", "PHT_S_PHASE_C", "PHT_S_PHASE_C.short", true, "PHASE_C");
			/// <summary>
			/// SMinPeriod and SMaxPeriod carry first strings with a lowercase m ("PHT_SminPeriod"),
			/// while their field names use MinPeriod. Because GetDefinition keys on the field name,
			/// the matching enum members must be spelled SMinPeriod and SMaxPeriod.
			/// </summary>
			public static readonly PhysTypeDefinition SMinPeriod = new PhysTypeDefinition("PHT_SminPeriod", "MEAS_U_VOLT_AMPERE", "PHT_SminPeriod", "PHT_SminPeriod.short", true, null);
			public static readonly PhysTypeDefinition SMaxPeriod = new PhysTypeDefinition("PHT_SmaxPeriod", "MEAS_U_VOLT_AMPERE", "PHT_SmaxPeriod", "PHT_SmaxPeriod.short", true, null);
			/// <summary>
			/// P total and its three phase rows, all passing "MEAS_U_WATT", the second string every
			/// row of the P block uses.
			/// </summary>
			public static readonly PhysTypeDefinition P = new PhysTypeDefinition("PHT_P", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_PhaseA = new PhysTypeDefinition("PHT_P", "MEAS_U_WATT", "PHT_P_PHASE_A", "PHT_P_PHASE_A.short", true, "PHASE_A");
			public static readonly PhysTypeDefinition P_PhaseB = new PhysTypeDefinition("PHT_P", "MEAS_U_WATT", "PHT_P_PHASE_B", "PHT_P_PHASE_B.short", true, "PHASE_B");
			public static readonly PhysTypeDefinition P_PhaseC = new PhysTypeDefinition("PHT_P", "MEAS_U_WATT", "PHT_P_PHASE_C", "PHT_P_PHASE_C.short", true, "PHASE_C");
			/// <summary>
			/// PmaxPeriod here and PMaxPeriod below are distinct fields, and so distinct lookup
			/// keys, because field names are compared case-sensitively. Both pass "PHT_PmaxPeriod"
			/// as their first string, but only PMaxPeriod sets the third and fourth arguments.
			/// PI_max, PI_prev_avg and PI_curr_avg, like PmaxPeriod, leave those two null.
			/// </summary>
			public static readonly PhysTypeDefinition PmaxPeriod = new PhysTypeDefinition("PHT_PmaxPeriod", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition PI_max = new PhysTypeDefinition("PHT_PI_max", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition PI_prev_avg = new PhysTypeDefinition("PHT_PI_prev_avg", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition PI_curr_avg = new PhysTypeDefinition("PHT_PI_curr_avg", "MEAS_U_WATT", null, null, true, null);
			/// <summary>
			/// From PMin through PmaxDayPeak, each row repeats its first string as the third and
			/// adds the ".short" form as the fourth, with no sixth argument.
			/// </summary>
			public static readonly PhysTypeDefinition PMin = new PhysTypeDefinition("PHT_Pmin", "MEAS_U_WATT", "PHT_Pmin", "PHT_Pmin.short", true, null);
			public static readonly PhysTypeDefinition PMax = new PhysTypeDefinition("PHT_Pmax", "MEAS_U_WATT", "PHT_Pmax", "PHT_Pmax.short", true, null);
			public static readonly PhysTypeDefinition PMinPeriod = new PhysTypeDefinition("PHT_PminPeriod", "MEAS_U_WATT", "PHT_PminPeriod", "PHT_PminPeriod.short", true, null);
			public static readonly PhysTypeDefinition PMaxPeriod = new PhysTypeDefinition("PHT_PmaxPeriod", "MEAS_U_WATT", "PHT_PmaxPeriod", "PHT_PmaxPeriod.short", true, null);
			/// <summary>
			/// PavgMonth, PavgMonthPeak and PmaxDayPeak follow the same third-equals-first layout
			/// as PMin through PMaxPeriod above.
			/// </summary>
			public static readonly PhysTypeDefinition PavgMonth = new PhysTypeDefinition("PHT_PavgMonth", "MEAS_U_WATT", "PHT_PavgMonth", "PHT_PavgMonth.short", true, null);
			public static readonly PhysTypeDefinition PavgMonthPeak = new PhysTypeDefinition("PHT_PavgMonthPeak", "MEAS_U_WATT", "PHT_PavgMonthPeak", "PHT_PavgMonthPeak.short", true, null);
			public static readonly PhysTypeDefinition PmaxDayPeak = new PhysTypeDefinition("PHT_PmaxDayPeak", "MEAS_U_WATT", "PHT_PmaxDayPeak", "PHT_PmaxDayPeak.short", true, null);
			public static readonly PhysTypeDefinition Q = new PhysTypeDefinition("PHT_Q", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_PhaseA = new PhysTypeDefinition("PHT_Q", "MEAS_U_VOLT_AMPERE_REACTIVE", "PHT_Q_PHASE_A", "PHT_Q_PHASE_A.short", true, "PHASE_A");
			public static readonly PhysTypeDefinition Q_PhaseB = new PhysTypeDefinition("PHT_Q", "MEAS_U_VOLT_AMPERE_REACTIVE", "PHT_Q_PHASE_B", "PHT_Q_PHASE_B.short", true, "PHASE_B");
			public static readonly PhysTypeDefinition Q_PhaseC = new PhysTypeDefinition("PHT_Q", "MEAS_U_VOLT_AMPERE_REACTIVE", "PHT_Q_PHASE_C", "PHT_Q_PHASE_C.short", true, "PHASE_C");
			/// <summary>
			/// QMinPeriod and QMaxPeriod pass null third and fourth arguments. SMinPeriod,
			/// SMaxPeriod, PMinPeriod and PMaxPeriod, by contrast, set them to their first string
			/// and its ".short" form.
			/// </summary>
			public static readonly PhysTypeDefinition QMinPeriod = new PhysTypeDefinition("PHT_QminPeriod", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition QMaxPeriod = new PhysTypeDefinition("PHT_QmaxPeriod", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			/// <summary>
			/// The I_U block passes "MEAS_U_DEGREE" and a false fifth argument on the total and on
			/// each phase row. Its phase rows use the "PHT_I_U_PHASE_A"-style third strings.
			/// </summary>
			public static readonly PhysTypeDefinition I_U = new PhysTypeDefinition("PHT_I_U", "MEAS_U_DEGREE", null, null, false, null);
			public static readonly PhysTypeDefinition I_U_PhaseA = new PhysTypeDefinition("PHT_I_U", "MEAS_U_DEGREE", "PHT_I_U_PHASE_A", "PHT_I_U_PHASE_A.short", false, "PHASE_A");
			public static readonly PhysTypeDefinition I_U_PhaseB = new PhysTypeDefinition("PHT_I_U", "MEAS_U_DEGREE", "PHT_I_U_PHASE_B", "PHT_I_U_PHASE_B.short", false, "PHASE_B");
			public static readonly PhysTypeDefinition I_U_PhaseC = new PhysTypeDefinition("PHT_I_U", "MEAS_U_DEGREE", "PHT_I_U_PHASE_C", "PHT_I_U_PHASE_C.short", false, "PHASE_C");
			/// <summary>
			/// IDiffRel is the only row with "MEAS_U_PERCENT", while IDiff passes "MEAS_U_NONE".
			/// Both pass false as the fifth argument.
			/// </summary>
			public static readonly PhysTypeDefinition IDiff = new PhysTypeDefinition("PHT_IDiff", "MEAS_U_NONE", null, null, false, null);
			public static readonly PhysTypeDefinition IDiffRel = new PhysTypeDefinition("PHT_IDiffRel", "MEAS_U_PERCENT", null, null, false, null);
			/// <summary>
			/// Uab1, Ubc1 and Uca1 pass "MEAS_U_VOLT" and true. Ua_Ub, Ub_Uc and Uc_Ua below pass
			/// "MEAS_U_DEGREE" and false, which matches the I_U block rather than these three.
			/// </summary>
			public static readonly PhysTypeDefinition Uab1 = new PhysTypeDefinition("PHT_Uab1", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition Ubc1 = new PhysTypeDefinition("PHT_Ubc1", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition Uca1 = new PhysTypeDefinition("PHT_Uca1", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition Ua_Ub = new PhysTypeDefinition("PHT_Ua_Ub", "MEAS_U_DEGREE", null, null, false, null);
			public static readonly PhysTypeDefinition Ub_Uc = new PhysTypeDefinition("PHT_Ub_Uc", "MEAS_U_DEGREE", null, null, false, null);
			public static readonly PhysTypeDefinition Uc_Ua = new PhysTypeDefinition("PHT_Uc_Ua", "MEAS_U_DEGREE", null, null, false, null);

			/// <summary>
			/// From here to the end, every row passes null, null, true, null as its last four
			/// arguments. Its first string is "PHT_" followed by the field name in upper case, for
			/// example F_min gives "PHT_F_MIN", cos_L1_rms gives "PHT_COS_L1_RMS" and Pi_N gives
			/// "PHT_PI_N". Only the second string varies between groups, and this F_ group passes
			/// "MEAS_U_NONE".
			/// </summary>
			public static readonly PhysTypeDefinition F_min = new PhysTypeDefinition("PHT_F_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition F_avg = new PhysTypeDefinition("PHT_F_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition F_rms = new PhysTypeDefinition("PHT_F_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition F_max = new PhysTypeDefinition("PHT_F_MAX", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// The groups of four below keep the order _min, _avg, _rms, _max. The U_L1, U_L2 and
			/// U_L3 groups pass "MEAS_U_VOLT", the same second string as U and its phase rows.
			/// </summary>
			public static readonly PhysTypeDefinition U_L1_min = new PhysTypeDefinition("PHT_U_L1_MIN", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition U_L1_avg = new PhysTypeDefinition("PHT_U_L1_AVG", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition U_L1_rms = new PhysTypeDefinition("PHT_U_L1_RMS", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition U_L1_max = new PhysTypeDefinition("PHT_U_L1_MAX", "MEAS_U_VOLT", null, null, true, null);

			/// <summary>
			/// U_L2 group, identical to U_L1 apart from the index in the field name and first
			/// string.
			/// </summary>
			public static readonly PhysTypeDefinition U_L2_min = new PhysTypeDefinition("PHT_U_L2_MIN", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition U_L2_avg = new PhysTypeDefinition("PHT_U_L2_AVG", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition U_L2_rms = new PhysTypeDefinition("PHT_U_L2_RMS", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition U_L2_max = new PhysTypeDefinition("PHT_U_L2_MAX", "MEAS_U_VOLT", null, null, true, null);

			/// <summary>
			/// U_L3 group. The U groups start at L1, whereas the cos, P, Q and S groups below also
			/// have an L0 group.
			/// </summary>
			public static readonly PhysTypeDefinition U_L3_min = new PhysTypeDefinition("PHT_U_L3_MIN", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition U_L3_avg = new PhysTypeDefinition("PHT_U_L3_AVG", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition U_L3_rms = new PhysTypeDefinition("PHT_U_L3_RMS", "MEAS_U_VOLT", null, null, true, null);
			public static readonly PhysTypeDefinition U_L3_max = new PhysTypeDefinition("PHT_U_L3_MAX", "MEAS_U_VOLT", null, null, true, null);

			public static readonly PhysTypeDefinition I_L1_min = new PhysTypeDefinition("PHT_I_L1_MIN", "MEAS_U_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition I_L1_avg = new PhysTypeDefinition("PHT_I_L1_AVG", "MEAS_U_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition I_L1_rms = new PhysTypeDefinition("PHT_I_L1_RMS", "MEAS_U_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition I_L1_max = new PhysTypeDefinition("PHT_I_L1_MAX", "MEAS_U_AMPERE", null, null, true, null);

			public static readonly PhysTypeDefinition I_L2_min = new PhysTypeDefinition("PHT_I_L2_MIN", "MEAS_U_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition I_L2_avg = new PhysTypeDefinition("PHT_I_L2_AVG", "MEAS_U_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition I_L2_rms = new PhysTypeDefinition("PHT_I_L2_RMS", "MEAS_U_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition I_L2_max = new PhysTypeDefinition("PHT_I_L2_MAX", "MEAS_U_AMPERE", null, null, true, null);

			public static readonly PhysTypeDefinition I_L3_min = new PhysTypeDefinition("PHT_I_L3_MIN", "MEAS_U_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition I_L3_avg = new PhysTypeDefinition("PHT_I_L3_AVG", "MEAS_U_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition I_L3_rms = new PhysTypeDefinition("PHT_I_L3_RMS", "MEAS_U_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition I_L3_max = new PhysTypeDefinition("PHT_I_L3_MAX", "MEAS_U_AMPERE", null, null, true, null);

			/// <summary>
			/// The cos_L groups pass "MEAS_U_NONE", as the cos block does, but a true fifth
			/// argument where the cos block passes false. The index runs L0 to L3.
			/// </summary>
			public static readonly PhysTypeDefinition cos_L0_min = new PhysTypeDefinition("PHT_COS_L0_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L0_avg = new PhysTypeDefinition("PHT_COS_L0_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L0_rms = new PhysTypeDefinition("PHT_COS_L0_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L0_max = new PhysTypeDefinition("PHT_COS_L0_MAX", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// cos_L1 group, same layout as cos_L0.
			/// </summary>
			public static readonly PhysTypeDefinition cos_L1_min = new PhysTypeDefinition("PHT_COS_L1_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L1_avg = new PhysTypeDefinition("PHT_COS_L1_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L1_rms = new PhysTypeDefinition("PHT_COS_L1_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L1_max = new PhysTypeDefinition("PHT_COS_L1_MAX", "MEAS_U_NONE", null, null, true, null);

			public static readonly PhysTypeDefinition cos_L2_min = new PhysTypeDefinition("PHT_COS_L2_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L2_avg = new PhysTypeDefinition("PHT_COS_L2_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L2_rms = new PhysTypeDefinition("PHT_COS_L2_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L2_max = new PhysTypeDefinition("PHT_COS_L2_MAX", "MEAS_U_NONE", null, null, true, null);

			public static readonly PhysTypeDefinition cos_L3_min = new PhysTypeDefinition("PHT_COS_L3_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L3_avg = new PhysTypeDefinition("PHT_COS_L3_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L3_rms = new PhysTypeDefinition("PHT_COS_L3_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_L3_max = new PhysTypeDefinition("PHT_COS_L3_MAX", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// The P_L0 to P_L3 groups pass "MEAS_U_WATT", the same second string as the P block.
			/// </summary>
			public static readonly PhysTypeDefinition P_L0_min = new PhysTypeDefinition("PHT_P_L0_MIN", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L0_avg = new PhysTypeDefinition("PHT_P_L0_AVG", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L0_rms = new PhysTypeDefinition("PHT_P_L0_RMS", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L0_max = new PhysTypeDefinition("PHT_P_L0_MAX", "MEAS_U_WATT", null, null, true, null);

			/// <summary>
			/// P_L1 group, same layout as P_L0.
			/// </summary>
			public static readonly PhysTypeDefinition P_L1_min = new PhysTypeDefinition("PHT_P_L1_MIN", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L1_avg = new PhysTypeDefinition("PHT_P_L1_AVG", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L1_rms = new PhysTypeDefinition("PHT_P_L1_RMS", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L1_max = new PhysTypeDefinition("PHT_P_L1_MAX", "MEAS_U_WATT", null, null, true, null);

			public static readonly PhysTypeDefinition P_L2_min = new PhysTypeDefinition("PHT_P_L2_MIN", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L2_avg = new PhysTypeDefinition("PHT_P_L2_AVG", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L2_rms = new PhysTypeDefinition("PHT_P_L2_RMS", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L2_max = new PhysTypeDefinition("PHT_P_L2_MAX", "MEAS_U_WATT", null, null, true, null);

			public static readonly PhysTypeDefinition P_L3_min = new PhysTypeDefinition("PHT_P_L3_MIN", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L3_avg = new PhysTypeDefinition("PHT_P_L3_AVG", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L3_rms = new PhysTypeDefinition("PHT_P_L3_RMS", "MEAS_U_WATT", null, null, true, null);
			public static readonly PhysTypeDefinition P_L3_max = new PhysTypeDefinition("PHT_P_L3_MAX", "MEAS_U_WATT", null, null, true, null);

			/// <summary>
			/// The Q_L0 to Q_L3 groups pass "MEAS_U_VOLT_AMPERE_REACTIVE", matching the Q block.
			/// </summary>
			public static readonly PhysTypeDefinition Q_L0_min = new PhysTypeDefinition("PHT_Q_L0_MIN", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L0_avg = new PhysTypeDefinition("PHT_Q_L0_AVG", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L0_rms = new PhysTypeDefinition("PHT_Q_L0_RMS", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L0_max = new PhysTypeDefinition("PHT_Q_L0_MAX", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);

			/// <summary>
			/// Q_L1 group, same layout as Q_L0.
			/// </summary>
			public static readonly PhysTypeDefinition Q_L1_min = new PhysTypeDefinition("PHT_Q_L1_MIN", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L1_avg = new PhysTypeDefinition("PHT_Q_L1_AVG", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L1_rms = new PhysTypeDefinition("PHT_Q_L1_RMS", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L1_max = new PhysTypeDefinition("PHT_Q_L1_MAX", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);

			public static readonly PhysTypeDefinition Q_L2_min = new PhysTypeDefinition("PHT_Q_L2_MIN", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L2_avg = new PhysTypeDefinition("PHT_Q_L2_AVG", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L2_rms = new PhysTypeDefinition("PHT_Q_L2_RMS", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L2_max = new PhysTypeDefinition("PHT_Q_L2_MAX", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);

			public static readonly PhysTypeDefinition Q_L3_min = new PhysTypeDefinition("PHT_Q_L3_MIN", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L3_avg = new PhysTypeDefinition("PHT_Q_L3_AVG", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L3_rms = new PhysTypeDefinition("PHT_Q_L3_RMS", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_L3_max = new PhysTypeDefinition("PHT_Q_L3_MAX", "MEAS_U_VOLT_AMPERE_REACTIVE", null, null, true, null);

			/// <summary>
			/// The S_L0 to S_L3 groups pass "MEAS_U_VOLT_AMPERE", matching the S block.
			/// </summary>
			public static readonly PhysTypeDefinition S_L0_min = new PhysTypeDefinition("PHT_S_L0_MIN", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L0_avg = new PhysTypeDefinition("PHT_S_L0_AVG", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L0_rms = new PhysTypeDefinition("PHT_S_L0_RMS", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L0_max = new PhysTypeDefinition("PHT_S_L0_MAX", "MEAS_U_VOLT_AMPERE", null, null, true, null);

			/// <summary>
			/// S_L1 group, same layout as S_L0.
			/// </summary>
			public static readonly PhysTypeDefinition S_L1_min = new PhysTypeDefinition("PHT_S_L1_MIN", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L1_avg = new PhysTypeDefinition("PHT_S_L1_AVG", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L1_rms = new PhysTypeDefinition("PHT_S_L1_RMS", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L1_max = new PhysTypeDefinition("PHT_S_L1_MAX", "MEAS_U_VOLT_AMPERE", null, null, true, null);

			public static readonly PhysTypeDefinition S_L2_min = new PhysTypeDefinition("PHT_S_L2_MIN", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L2_avg = new PhysTypeDefinition("PHT_S_L2_AVG", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L2_rms = new PhysTypeDefinition("PHT_S_L2_RMS", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L2_max = new PhysTypeDefinition("PHT_S_L2_MAX", "MEAS_U_VOLT_AMPERE", null, null, true, null);

			public static readonly PhysTypeDefinition S_L3_min = new PhysTypeDefinition("PHT_S_L3_MIN", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L3_avg = new PhysTypeDefinition("PHT_S_L3_AVG", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L3_rms = new PhysTypeDefinition("PHT_S_L3_RMS", "MEAS_U_VOLT_AMPERE", null, null, true, null);
			public static readonly PhysTypeDefinition S_L3_max = new PhysTypeDefinition("PHT_S_L3_MAX", "MEAS_U_VOLT_AMPERE", null, null, true, null);

			/// <summary>
			/// Wai_L1 to Wai_L3 and Wae_L1 to Wae_L3 pass "MEAS_U_WATT_HOUR", like Wai and Wae.
			/// These six families (Wai, Wae, Wri, Wre, Wi, We) have rows for L1 to L3 only and no
			/// min/avg/rms/max suffix.
			/// </summary>
			public static readonly PhysTypeDefinition Wai_L1 = new PhysTypeDefinition("PHT_WAI_L1", "MEAS_U_WATT_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wai_L2 = new PhysTypeDefinition("PHT_WAI_L2", "MEAS_U_WATT_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wai_L3 = new PhysTypeDefinition("PHT_WAI_L3", "MEAS_U_WATT_HOUR", null, null, true, null);

			/// <summary>
			/// Wae_L rows, same second string as the Wai_L rows above.
			/// </summary>
			public static readonly PhysTypeDefinition Wae_L1 = new PhysTypeDefinition("PHT_WAE_L1", "MEAS_U_WATT_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wae_L2 = new PhysTypeDefinition("PHT_WAE_L2", "MEAS_U_WATT_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wae_L3 = new PhysTypeDefinition("PHT_WAE_L3", "MEAS_U_WATT_HOUR", null, null, true, null);

			/// <summary>
			/// Wri_L and Wre_L rows pass "MEAS_U_VOLT_AMPERE_REACTIVE_HOUR", like Wri and Wre.
			/// </summary>
			public static readonly PhysTypeDefinition Wri_L1 = new PhysTypeDefinition("PHT_WRI_L1", "MEAS_U_VOLT_AMPERE_REACTIVE_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wri_L2 = new PhysTypeDefinition("PHT_WRI_L2", "MEAS_U_VOLT_AMPERE_REACTIVE_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wri_L3 = new PhysTypeDefinition("PHT_WRI_L3", "MEAS_U_VOLT_AMPERE_REACTIVE_HOUR", null, null, true, null);

			public static readonly PhysTypeDefinition Wre_L1 = new PhysTypeDefinition("PHT_WRE_L1", "MEAS_U_VOLT_AMPERE_REACTIVE_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wre_L2 = new PhysTypeDefinition("PHT_WRE_L2", "MEAS_U_VOLT_AMPERE_REACTIVE_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wre_L3 = new PhysTypeDefinition("PHT_WRE_L3", "MEAS_U_VOLT_AMPERE_REACTIVE_HOUR", null, null, true, null);

			/// <summary>
			/// Wi_L and We_L rows pass "MEAS_U_VOLT_AMPERE_HOUR", like Wi and We.
			/// </summary>
			public static readonly PhysTypeDefinition Wi_L1 = new PhysTypeDefinition("PHT_WI_L1", "MEAS_U_VOLT_AMPERE_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wi_L2 = new PhysTypeDefinition("PHT_WI_L2", "MEAS_U_VOLT_AMPERE_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition Wi_L3 = new PhysTypeDefinition("PHT_WI_L3", "MEAS_U_VOLT_AMPERE_HOUR", null, null, true, null);

			public static readonly PhysTypeDefinition We_L1 = new PhysTypeDefinition("PHT_WE_L1", "MEAS_U_VOLT_AMPERE_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition We_L2 = new PhysTypeDefinition("PHT_WE_L2", "MEAS_U_VOLT_AMPERE_HOUR", null, null, true, null);
			public static readonly PhysTypeDefinition We_L3 = new PhysTypeDefinition("PHT_WE_L3", "MEAS_U_VOLT_AMPERE_HOUR", null, null, true, null);

			/// <summary>
			/// The Pi to Se rows come in sets of six for each index (L0, L1, L2, L3, and N at the
			/// end), in the order Pi, Pe, Qi, Qe, Si, Se. Every row passes "MEAS_U_NONE", and
			/// unlike P_L0_min and its neighbours they carry no min/avg/rms/max suffix.
			/// </summary>
			public static readonly PhysTypeDefinition Pi_L0 = new PhysTypeDefinition("PHT_PI_L0", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Pe_L0 = new PhysTypeDefinition("PHT_PE_L0", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Qi_L0 = new PhysTypeDefinition("PHT_QI_L0", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Qe_L0 = new PhysTypeDefinition("PHT_QE_L0", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Si_L0 = new PhysTypeDefinition("PHT_SI_L0", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Se_L0 = new PhysTypeDefinition("PHT_SE_L0", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// L1 set of the six, same order and arguments as the L0 set.
			/// </summary>
			public static readonly PhysTypeDefinition Pi_L1 = new PhysTypeDefinition("PHT_PI_L1", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Pe_L1 = new PhysTypeDefinition("PHT_PE_L1", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Qi_L1 = new PhysTypeDefinition("PHT_QI_L1", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Qe_L1 = new PhysTypeDefinition("PHT_QE_L1", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Si_L1 = new PhysTypeDefinition("PHT_SI_L1", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Se_L1 = new PhysTypeDefinition("PHT_SE_L1", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// L2 set of the six.
			/// </summary>
			public static readonly PhysTypeDefinition Pi_L2 = new PhysTypeDefinition("PHT_PI_L2", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Pe_L2 = new PhysTypeDefinition("PHT_PE_L2", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Qi_L2 = new PhysTypeDefinition("PHT_QI_L2", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Qe_L2 = new PhysTypeDefinition("PHT_QE_L2", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Si_L2 = new PhysTypeDefinition("PHT_SI_L2", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Se_L2 = new PhysTypeDefinition("PHT_SE_L2", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// L3 set of the six. The N set follows after the _N quadruple groups.
			/// </summary>
			public static readonly PhysTypeDefinition Pi_L3 = new PhysTypeDefinition("PHT_PI_L3", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Pe_L3 = new PhysTypeDefinition("PHT_PE_L3", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Qi_L3 = new PhysTypeDefinition("PHT_QI_L3", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Qe_L3 = new PhysTypeDefinition("PHT_QE_L3", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Si_L3 = new PhysTypeDefinition("PHT_SI_L3", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Se_L3 = new PhysTypeDefinition("PHT_SE_L3", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// The _N groups repeat the min/avg/rms/max quadruple for U, I, cos, P, Q and S, but
			/// every row in them passes "MEAS_U_NONE". That includes U_N and I_N, whose L-indexed
			/// counterparts pass "MEAS_U_VOLT" and "MEAS_U_AMPERE".
			/// </summary>
			public static readonly PhysTypeDefinition U_N_min = new PhysTypeDefinition("PHT_U_N_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition U_N_avg = new PhysTypeDefinition("PHT_U_N_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition U_N_rms = new PhysTypeDefinition("PHT_U_N_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition U_N_max = new PhysTypeDefinition("PHT_U_N_MAX", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// I_N group, all with "MEAS_U_NONE".
			/// </summary>
			public static readonly PhysTypeDefinition I_N_min = new PhysTypeDefinition("PHT_I_N_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition I_N_avg = new PhysTypeDefinition("PHT_I_N_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition I_N_rms = new PhysTypeDefinition("PHT_I_N_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition I_N_max = new PhysTypeDefinition("PHT_I_N_MAX", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// cos_N group, with a true fifth argument like the cos_L groups.
			/// </summary>
			public static readonly PhysTypeDefinition cos_N_min = new PhysTypeDefinition("PHT_COS_N_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_N_avg = new PhysTypeDefinition("PHT_COS_N_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_N_rms = new PhysTypeDefinition("PHT_COS_N_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition cos_N_max = new PhysTypeDefinition("PHT_COS_N_MAX", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// P_N group, "MEAS_U_NONE" where the P_L groups pass "MEAS_U_WATT".
			/// </summary>
			public static readonly PhysTypeDefinition P_N_min = new PhysTypeDefinition("PHT_P_N_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition P_N_avg = new PhysTypeDefinition("PHT_P_N_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition P_N_rms = new PhysTypeDefinition("PHT_P_N_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition P_N_max = new PhysTypeDefinition("PHT_P_N_MAX", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// Q_N group, "MEAS_U_NONE" where the Q_L groups pass "MEAS_U_VOLT_AMPERE_REACTIVE".
			/// </summary>
			public static readonly PhysTypeDefinition Q_N_min = new PhysTypeDefinition("PHT_Q_N_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_N_avg = new PhysTypeDefinition("PHT_Q_N_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_N_rms = new PhysTypeDefinition("PHT_Q_N_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Q_N_max = new PhysTypeDefinition("PHT_Q_N_MAX", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// S_N group, "MEAS_U_NONE" where the S_L groups pass "MEAS_U_VOLT_AMPERE".
			/// </summary>
			public static readonly PhysTypeDefinition S_N_min = new PhysTypeDefinition("PHT_S_N_MIN", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition S_N_avg = new PhysTypeDefinition("PHT_S_N_AVG", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition S_N_rms = new PhysTypeDefinition("PHT_S_N_RMS", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition S_N_max = new PhysTypeDefinition("PHT_S_N_MAX", "MEAS_U_NONE", null, null, true, null);

			/// <summary>
			/// The N set of Pi, Pe, Qi, Qe, Si and Se closes the table. A row added after it must
			/// still be a public static field of type PhysTypeDefinition, with a name identical to
			/// its PhysType member, or GetDefinition will not find it.
			/// </summary>
			public static readonly PhysTypeDefinition Pi_N = new PhysTypeDefinition("PHT_PI_N", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Pe_N = new PhysTypeDefinition("PHT_PE_N", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Qi_N = new PhysTypeDefinition("PHT_QI_N", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Qe_N = new PhysTypeDefinition("PHT_QE_N", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Si_N = new PhysTypeDefinition("PHT_SI_N", "MEAS_U_NONE", null, null, true, null);
			public static readonly PhysTypeDefinition Se_N = new PhysTypeDefinition("PHT_SE_N", "MEAS_U_NONE", null, null, true, null);
		}
	}
}
