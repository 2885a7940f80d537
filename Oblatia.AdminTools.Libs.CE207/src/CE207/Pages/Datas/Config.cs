/*
 * Builds the measurement page layouts for the CE207 data pages and picks one by device version.
 * Each Create method hands DeviceVersion.Match a new table and a fallback delegate: the table maps
 * version labels to factory delegates, and the fallback default-constructs MeasurementPageData.
 * The nested SPODES2, SPODES4 and SMPM classes supply those delegates. Their expression-bodied
 * properties call a shared factory on every read, so layouts are neither cached nor shared between
 * pages.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using System;
using System.Collections.Generic;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
    static class Config
    {
        /// <summary>
        /// Used by the Current page. Wrapping each entry in a lambda means building the table runs
        /// no factory; a layout is built only when Match invokes a delegate.
        /// </summary>
        public static MeasurementPageData CreateCurrent(DeviceVersion deviceVersion) =>
           deviceVersion.Match(
               new Dictionary<string, Func<MeasurementPageData>>()
               {
                   {Consts.Symbols.Versions.SPODESv2, ()=>SPODES2.Current },
                   {Consts.Symbols.Versions.SPODESv4, ()=>SPODES4.Current },
                   {Consts.Symbols.Versions.SMPMv1, ()=>SMPM.Current },
               },
               ()=>new());
        /// <summary>
        /// Same shape as CreateCurrent for the end-of-day layout; the dictionary and its delegates
        /// are allocated again on every call.
        /// </summary>
        public static MeasurementPageData CreateEndOfDay(DeviceVersion deviceVersion) =>
           deviceVersion.Match(
               new Dictionary<string, Func<MeasurementPageData>>()
               {
                   {Consts.Symbols.Versions.SPODESv2, ()=>SPODES2.EndOfDay },
                   {Consts.Symbols.Versions.SPODESv4, ()=>SPODES4.EndOfDay },
                   {Consts.Symbols.Versions.SMPMv1, ()=>SMPM.EndOfDay },
               },
               () => new());
        /// <summary>
        /// End-of-month variant; a new version label needs an entry here and in each sibling Create
        /// method.
        /// </summary>
        public static MeasurementPageData CreateEndOfMonth(DeviceVersion deviceVersion) =>
           deviceVersion.Match(
               new Dictionary<string, Func<MeasurementPageData>>()
               {
                   {Consts.Symbols.Versions.SPODESv2, ()=>SPODES2.EndOfMonth },
                   {Consts.Symbols.Versions.SPODESv4, ()=>SPODES4.EndOfMonth },
                   {Consts.Symbols.Versions.SMPMv1, ()=>SMPM.EndOfMonth },
               },
               () => new());
        /// <summary>
        /// Profile layout for LoadProfile; both SPODES entries end in the same
        /// ProfileCommonFactory.Create call, while SMPM v1 has its own.
        /// </summary>
        public static MeasurementPageData CreateProfile(DeviceVersion deviceVersion) =>
           deviceVersion.Match(
               new Dictionary<string, Func<MeasurementPageData>>()
               {
                   {Consts.Symbols.Versions.SPODESv2, ()=>SPODES2.Profile },
                   {Consts.Symbols.Versions.SPODESv4, ()=>SPODES4.Profile },
                   {Consts.Symbols.Versions.SMPMv1, ()=>SMPM.Profile },
               },
               () => new());
        /// <summary>
        /// Parameters layout; as with the profile, both SPODES versions resolve to
        /// CE2xxNetworkParameters.Parameters.
        /// </summary>
        public static MeasurementPageData CreateParameters(DeviceVersion deviceVersion) =>
           deviceVersion.Match(
               new Dictionary<string, Func<MeasurementPageData>>()
               {
                   {Consts.Symbols.Versions.SPODESv2, ()=>SPODES2.Parameters },
                   {Consts.Symbols.Versions.SPODESv4, ()=>SPODES4.Parameters },
                   {Consts.Symbols.Versions.SMPMv1, ()=>SMPM.Parameters },
               },
               () => new());

        /// <summary>
        /// SPODES v2 layouts; each property read builds a fresh object instead of returning a
        /// stored one.
        /// </summary>
        public static class SPODES2
        {
            /// <summary>
            /// The literal 4 goes to every Current, EndOfDay and EndOfMonth factory in all three
            /// classes and to SpecificEnergy's base, so changing it in one place splits them.
            /// </summary>
            public static MeasurementPageData Current =>
                CurrentCommonFactory.CreateSPODES2(Main.StringLocalizer!, 4);
            public static MeasurementPageData EndOfDay =>
                EndOfDayCommonFactory.CreateSPODES2(Main.StringLocalizer!, 4);
            public static MeasurementPageData EndOfMonth =>
                EndOfMonthCommonFactory.CreateSPODES2(Main.StringLocalizer!, 4);
            /// <summary>
            /// Profile and Parameters take no extra argument and match the SPODES4 ones exactly.
            /// </summary>
            public static MeasurementPageData Profile =>
                ProfileCommonFactory.Create(Main.StringLocalizer!);
            public static MeasurementPageData Parameters =>
                CE2xxNetworkParameters.Parameters(Main.StringLocalizer!);

        }
        /// <summary>
        /// Differs from SPODES2 only in calling the CreateSPODES4 variants for current, end-of-day
        /// and end-of-month.
        /// </summary>
        public static class SPODES4
        {
            public static MeasurementPageData Current =>
                CurrentCommonFactory.CreateSPODES4(Main.StringLocalizer!, 4);
            public static MeasurementPageData EndOfDay =>
                EndOfDayCommonFactory.CreateSPODES4(Main.StringLocalizer!, 4);
            public static MeasurementPageData EndOfMonth =>
                EndOfMonthCommonFactory.CreateSPODES4(Main.StringLocalizer!, 4);
            public static MeasurementPageData Profile =>
                ProfileCommonFactory.Create(Main.StringLocalizer!);
            public static MeasurementPageData Parameters =>
                CE2xxNetworkParameters.Parameters(Main.StringLocalizer!);

        }
        /// <summary>
        /// Uses the CreateSMPM1 variant of every factory, including profile and network parameters,
        /// unlike both SPODES classes.
        /// </summary>
        public static class SMPM
        {
            public static MeasurementPageData Current =>
                CurrentCommonFactory.CreateSMPM1(Main.StringLocalizer!, 4);
            public static MeasurementPageData EndOfDay =>
                EndOfDayCommonFactory.CreateSMPM1(Main.StringLocalizer!, 4);
            public static MeasurementPageData EndOfMonth =>
                EndOfMonthCommonFactory.CreateSMPM1(Main.StringLocalizer!, 4);
            public static MeasurementPageData Profile =>
                ProfileCommonFactory.CreateSMPM1(Main.StringLocalizer!);
            public static MeasurementPageData Parameters =>
                CE2xxNetworkParameters.CreateSMPM1(Main.StringLocalizer!);

        }
    }
}
