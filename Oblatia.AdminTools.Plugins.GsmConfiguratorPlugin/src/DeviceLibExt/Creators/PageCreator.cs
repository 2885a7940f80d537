/*
 * Builds a CommonPage of parameter groups (GroupExt) from one GsmParamGroup of the device
 * configuration model. GetPageFromGsm creates the page and passes it, with the node and source
 * group, to one Create method chosen by module type. That method picks which sections to build by
 * matching the group's ru-RU name or by testing which parameter headers the group contains, and
 * appends each section as one or more GroupExt to page.Groups in build order. GsmCtrl modules
 * convert parameters with ParameterCreator.ReturnATParametrFromGSMCtrl, keyed by string
 * CtrlHeader; the other types use ReturnATParametrFromGSM, keyed by integer Header. Nothing is
 * kept between calls, since every member is static and all results go into the page passed along.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Pages;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Creators
{
    /// <summary>
    /// Has only static members, so the class holds no state and is used through GetPageFromGsm
    /// without an instance.
    /// </summary>
    public class PageCreator
    {
        /// <summary>
        /// Creates the page and fills it according to type. versRange must have at least two
        /// entries when type is Gx04, because both bounds are read by index. A module type with no
        /// case below gives a page with its Guid set and no groups added by this class.
        /// </summary>
        public static CommonPage GetPageFromGsm(GsmParamGroup gsmParamGroup, ModuleType type, IShell shell, ILogger logger, Main mainClass, DeviceNodeStorage node, ModuleVers[] versRange)
        {
            // page.Symbol is set here and reused inside every group Symbol built below, as
            // GSMConfiguration_{page.Symbol}_...
            var page = new CommonPage(shell, logger, mainClass, type, node, versRange) { Symbol = "GsmCommonPage" };
            page.SetGuidFromGsmGroup(gsmParamGroup);
            // Each Create method only appends groups to page and returns nothing, so the page
            // object is the single result of the whole build.
            switch (type)
            {
                case ModuleType.Nx02:
                    CreateNx02(gsmParamGroup, node, page);
                    break;
                case ModuleType.Gx04:
                    // Gx04 has two layouts. When ModuleVers.CheckOnEntry reports true for version
                    // 1.5 against versRange[0] and versRange[1], the count-based CreateGx04 layout
                    // is used. Otherwise the detailed CreateGx04_2_20 layout is used.
                    if (ModuleVers.CheckOnEntry(new ModuleVers(1, 5), versRange[0], versRange[1]))
                        CreateGx04(gsmParamGroup, node, page);
                    else
                        CreateGx04_2_20(gsmParamGroup, node, page);
                    break;
                case ModuleType.Nx01:
                    CreateNx01(gsmParamGroup, node, page);
                    break;
                case ModuleType.Gx01:
                    CreateGx01(gsmParamGroup, node, page);
                    break;
                case ModuleType.GsmCtrl:
                    CreateGsmCtrl(gsmParamGroup, node, page);
                    break;
            }
            // Returned even when no case matched or the chosen method found nothing to build.
            return page;
        }

        /// <summary>
        /// Builds GsmCtrl sections by comparing the ru-RU entry of Name with fixed literals,
        /// whatever the UI culture is. The checks are independent ifs on distinct literals, so a
        /// group matches at most one of them, and a name that matches none adds nothing. Parameters
        /// here are picked by their string CtrlHeader rather than the numeric Header used by the
        /// other module types.
        /// </summary>
        private static void CreateGsmCtrl(GsmParamGroup gsmParamGroup, DeviceNodeStorage node, CommonPage page)
        {
            // Status section: one table with every parameter except MStatCheck, DCell and D47,
            // followed by a separate checkbox group for each of those three, in that order.
            if (gsmParamGroup.Name["ru-RU"] == "Состояние модуля связи")
            {
                var group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[14]" };
                group.ShowTitle = false;
                // The column captions come from the first parameter's values in stored order and
                // apply to the whole table. First throws when the group has no parameters.
                var values = gsmParamGroup.GroupParam.First().GsmValues;
                List<string> valueCaptions = new List<string>();
                foreach (var item in values)
                {
                    // Any UI culture other than ru-RU falls back to the en-GB text; for example,
                    // de-DE reads ValueName["en-GB"].
                    valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                // One caption per value of the first parameter, with no ShowIndex sorting and no
                // SystemValue filtering, unlike the per-parameter groups further down.
                group.ParValueCaptions = valueCaptions;
                foreach (var param in gsmParamGroup.GroupParam)
                {
                    // These three are kept out of the table because CreateGroupSingleParamCtrl
                    // below gives each its own group. A listed header that is absent simply gets
                    // no group.
                    if (param.CtrlHeader != "MStatCheck" && param.CtrlHeader != "DCell" && param.CtrlHeader != "D47")
                    {
                        group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSMCtrl(param, group));
                    }
                }


                page.Groups.Add(group);

                // Each call searches GroupParam again and adds its group only on a match, so the
                // order of these calls sets the order of the three groups on the page.
                CreateGroupSingleParamCtrl(gsmParamGroup, node, page, "MStatCheck");
                CreateGroupSingleParamCtrl(gsmParamGroup, node, page, "DCell");
                CreateGroupSingleParamCtrl(gsmParamGroup, node, page, "D47");
            }

            // General settings for GsmCtrl: SimNumber, CrcOutSms and MODE each get a dedicated
            // one-parameter group, single-valued parameters share one group, and every remaining
            // parameter gets a group of its own, in that order.
            if (gsmParamGroup.Name["ru-RU"] == "Общие настройки")
            {
                // Collects every parameter already placed so that the final loop can skip it.
                List<GsmParameter> usedParameters = new List<GsmParameter>();
                // CtrlHeaders that have dedicated groups. They are kept out of the shared group
                // and the final loop even when they have a single value.
                string[] ignoreStackHeader = new[] { "MODE", "SimNumber", "CrcOutSms" };

                // Only the first SimNumber parameter is used. If none exists, no group is added
                // and nothing is recorded as used.
                var param = gsmParamGroup.GroupParam.FirstOrDefault(x => x.CtrlHeader == "SimNumber");

                if (param != null)
                {
                    var group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[15]" };
                    group.ShowTitle = false;
                    // No checkbox for this group or the CrcOutSms group, unlike the MODE group
                    // below, which sets CheckBoxShow to true.
                    group.CheckBoxShow = false;
                    group.Caption = param.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                    // The single caption is the parameter's own title, matching the one parameter
                    // the group holds.
                    group.ParValueCaptions = new List<string>()
                    {
                        param.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]
                    };
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSMCtrl(param, group));
                    page.Groups.Add(group);
                    usedParameters.Add(param);
                }

                var param1 = gsmParamGroup.GroupParam.FirstOrDefault(x => x.CtrlHeader == "CrcOutSms");
                if (param1 != null)
                {
                    // This Symbol ends in a name rather than an indexed group number like its
                    // neighbours.
                    var group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_CrcInMessage" };
                    group.ShowTitle = false;
                    group.CheckBoxShow = false;
                    group.Caption = param1.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                    group.ParValueCaptions = new List<string>()
                    {
                        param1.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]
                    };
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSMCtrl(param1, group));
                    page.Groups.Add(group);
                    usedParameters.Add(param1);
                }


                var param2 = gsmParamGroup.GroupParam.FirstOrDefault(x => x.CtrlHeader == "MODE");
                if (param2 != null)
                {
                    var group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_GroupWork" };
                    group.ShowTitle = false;
                    // MODE is the only dedicated General settings group shown with a checkbox.
                    group.CheckBoxShow = true;
                    group.Caption = param2.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                    group.ParValueCaptions = new List<string>()
                    {
                        param2.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"],
                    };
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSMCtrl(param2, group));
                    page.Groups.Add(group);
                    usedParameters.Add(param2);
                }

                // Shared group contents are the parameters with exactly one value that have no
                // dedicated group. A parameter with zero or two or more values is left for the
                // per-parameter loop.
                var allParams = gsmParamGroup.GroupParam.Where(x => x.GsmValues.Count == 1 && !ignoreStackHeader.Contains(x.CtrlHeader)).ToList();
                try
                {
                    // The parameter with numeric Header 59 is appended whatever its value count.
                    // FirstOrDefault returns null instead of throwing when it is absent, so
                    // nothing is added in that case.
                    var dcParam = gsmParamGroup.GroupParam.FirstOrDefault(x => x.Header == 59);
                    if (dcParam != null)
                        allParams.Add(dcParam);
                }
                catch (Exception) { }

                // Marking these as used keeps them out of the per-parameter loop below.
                usedParameters.AddRange(allParams);

                // The shared group is added even when allParams is empty, so the page always gets
                // it for this section.
                var groupOther = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[1]" };
                groupOther.ShowTitle = false;
                groupOther.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                foreach (var param3 in allParams)
                {
                    groupOther.Parameters.Add(ParameterCreator.ReturnATParametrFromGSMCtrl(param3, groupOther));
                }
                page.Groups.Add(groupOther);
                // Every parameter not yet placed and not in the ignore list becomes its own group,
                // ordered as in GroupParam.
                foreach (var para in gsmParamGroup.GroupParam.Where(x => !usedParameters.Contains(x) && !ignoreStackHeader.Contains(x.CtrlHeader)))
                {
                    var group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[2]" };
                    group.ShowTitle = false;
                    // GetTitle receives the raw culture name, not the ru-RU or en-GB key chosen
                    // elsewhere.
                    group.Caption = para.GetTitle(Main.CurrentCulture.Name);

                    List<string> valueCaptions = new List<string>();
                    // Captions follow ShowIndex order and skip SystemValue editors. For example,
                    // values with ShowIndex 2 (SystemValue), 0 and 1 give captions only for 0 and
                    // 1, in that order, so the caption count can be lower than the value count.
                    foreach (var item in para.GsmValues.OrderBy(x => x.ShowIndex))
                    {
                        if (item.EditorType != GsmEditorType.SystemValue)
                            valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                    }
                    group.ParValueCaptions = valueCaptions;
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSMCtrl(para, group));
                    page.Groups.Add(group);
                }
            }

            // Reserve APN section: one group with every parameter, captioned from the first
            // parameter's values in stored order.
            if (gsmParamGroup.Name["ru-RU"] == "Резервные APN")
            {
                GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[2]" };
                group.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                group.ShowTitle = false;
                // First throws when the group has no parameters. The captions of the first
                // parameter label the whole group.
                var values = gsmParamGroup.GroupParam.First().GsmValues;
                List<string> valueCaptions = new List<string>();
                foreach (var item in values)
                {
                    valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                group.ParValueCaptions = valueCaptions;
                foreach (var param in gsmParamGroup.GroupParam)
                {
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSMCtrl(param, group));
                }
                page.Groups.Add(group);
            }

            // The six numbered connection settings names share one layout. Every parameter goes
            // into a single group, and any other numbered name matches nothing here.
            if (gsmParamGroup.Name["ru-RU"] == "Настройки соединения №1" || gsmParamGroup.Name["ru-RU"] == "Настройки соединения №2" || gsmParamGroup.Name["ru-RU"] == "Настройки соединения №3" || gsmParamGroup.Name["ru-RU"] == "Настройки соединения №4" || gsmParamGroup.Name["ru-RU"] == "Настройки соединения №5" || gsmParamGroup.Name["ru-RU"] == "Настройки соединения №6")
            {
                GroupExt group3 = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[3]" };
                group3.ShowTitle = false;
                // Captions come only from the first parameter, in stored order.
                var values = gsmParamGroup.GroupParam.First().GsmValues;
                List<string> valueCaptions = new List<string>();
                foreach (var item in values)
                {
                    valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                group3.ParValueCaptions = valueCaptions;

                foreach (var param in gsmParamGroup.GroupParam)
                {
                    group3.Parameters.Add(ParameterCreator.ReturnATParametrFromGSMCtrl(param, group3));
                }
                page.Groups.Add(group3);
            }


        }

        /// <summary>
        /// Builds Nx01 sections. The General settings block runs only for that ru-RU name. The
        /// header 97 and header 176 blocks run for any group containing such a parameter, so one
        /// source group can yield groups from more than one block.
        /// </summary>
        private static void CreateNx01(GsmParamGroup gsmParamGroup, DeviceNodeStorage node, CommonPage page)
        {
            if (gsmParamGroup.Name["ru-RU"] == "Общие настройки")
            {
                List<GsmParameter> usedParameters = new List<GsmParameter>();
                // Numeric headers kept out of the shared single-value group. Header 68 gets its
                // own group, and 66 and 70 go to the loader settings group. Header 69 gets no
                // group in this block and is not marked used, so when present it reaches the
                // per-parameter loop at the end.
                List<int> ignoreStackHeader = [69, 66, 70, 68];

                // The first header 68 parameter gets a checkbox group with two captions: its own
                // title and the Additional resource text.
                var param = gsmParamGroup.GroupParam.FirstOrDefault(x => x.Header == 68);
                if (param != null)
                {
                    var group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[3]" };
                    group.ShowTitle = false;
                    group.CheckBoxShow = true;
                    group.Caption = param.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                    group.ParValueCaptions = new List<string>()
                    {
                        param.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"],
                        Main.GetString("Additional", ResourceSource.Plagin)
                    };
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param, group));
                    page.Groups.Add(group);
                    usedParameters.Add(param);
                }

                // Keeps single-valued parameters outside the ignore list. For example, header 10
                // with one value, 68 with one value and 20 with three values give [10].
                var allParams = gsmParamGroup.GroupParam.Where(x => x.GsmValues.Count == 1 && !ignoreStackHeader.Contains(x.Header)).ToList();
                try
                {
                    // Header 59 is appended whatever its value count; absence just leaves
                    // allParams unchanged.
                    var param59 = gsmParamGroup.GroupParam.FirstOrDefault(x => x.Header == 59);
                    if (param59 != null)
                        allParams.Add(param59);
                }
                catch (Exception) { }

                usedParameters.AddRange(allParams);

                var groupOther = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[4]" };
                groupOther.ShowTitle = false;
                groupOther.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                foreach (var param1 in allParams)
                {
                    groupOther.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, groupOther));
                }
                page.Groups.Add(groupOther);

                // Headers 66 and 70 form the loader settings group. The query is deferred and
                // enumerated twice, by AddRange and by the loop, both over the same GroupParam.
                var reserve = gsmParamGroup.GroupParam.Where(x => x.Header == 66 || x.Header == 70);

                usedParameters.AddRange(reserve);
                // The captions are the fixed resource strings Port and IpOrDns, not text read from
                // the parameters. The group is added even if neither header exists.
                GroupExt group2 = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[5]" };
                group2.Caption = Main.GetString("LoadersSettings", ResourceSource.Plagin);
                group2.ShowTitle = false;
                group2.ParValueCaptions = new List<string>() { Main.GetString("Port", ResourceSource.Plagin), Main.GetString("IpOrDns", ResourceSource.Plagin) };
                foreach (var item in reserve)
                {
                    group2.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(item, group2));
                }
                page.Groups.Add(group2);

                // Every parameter not yet placed gets its own group, in GroupParam order, with
                // captions built like the GsmCtrl per-parameter groups.
                foreach (var param1 in gsmParamGroup.GroupParam.Where(x => !usedParameters.Contains(x)))
                {
                    GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[6]" };
                    group.ShowTitle = false;
                    group.Caption = param1.GetTitle(Main.CurrentCulture.Name);
                    List<string> valueCaptions = new List<string>();
                    foreach (var item in param1.GsmValues.OrderBy(x => x.ShowIndex))
                    {
                        if (item.EditorType != GsmEditorType.SystemValue)
                            valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                    }
                    group.ParValueCaptions = valueCaptions;
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group));
                    page.Groups.Add(group);
                }
            }



            // Header 97 section: the 97 parameter gets its own group, and every other parameter of
            // the source group goes into a second group.
            if (gsmParamGroup.GroupParam.Any(x => x.Header == 97))
            {
                // The Any test above guarantees that First finds a match.
                var param = gsmParamGroup.GroupParam.First(x => x.Header == 97);
                GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[7]" };
                group.ShowTitle = false;
                group.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                List<string> valueCaptions = new List<string>();
                // These captions keep stored order, while the second group's captions are sorted
                // by ShowIndex.
                foreach (var item in param.GsmValues)
                {
                    valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                group.ParValueCaptions = valueCaptions;
                group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param, group));
                page.Groups.Add(group);

                // group2 does not set ShowTitle, unlike the other groups, so it keeps whatever
                // GroupExt gives by default.
                GroupExt group2 = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[7]" };
                group2.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                List<string> valueCaptions2 = new List<string>();
                // Captions come from the first non-97 parameter, sorted by ShowIndex. First throws
                // when header 97 is the only header in the group.
                foreach (var item in gsmParamGroup.GroupParam.Where(x => x.Header != 97).First().GsmValues.OrderBy(x => x.ShowIndex).ToList())
                {
                    valueCaptions2.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                group2.ParValueCaptions = valueCaptions2;
                foreach (var param1 in gsmParamGroup.GroupParam.Where(x => x.Header != 97))
                {
                    group2.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group2));
                }
                page.Groups.Add(group2);
            }

            // Header 176 section: every parameter, including 176, goes into one group captioned
            // from the first parameter's values in stored order. The first parameter need not be
            // the 176 one.
            if (gsmParamGroup.GroupParam.Any(x => x.Header == 176))
            {
                GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[8]" };
                group.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                group.ShowTitle = false;
                // First cannot throw here, because the Any test guarantees at least one parameter.
                var values = gsmParamGroup.GroupParam.First().GsmValues;
                List<string> valueCaptions = new List<string>();
                foreach (var item in values)
                {
                    valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                group.ParValueCaptions = valueCaptions;
                foreach (var param in gsmParamGroup.GroupParam)
                {
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param, group));
                }
                page.Groups.Add(group);
            }
        }
        /// <summary>
        /// Count-based General settings layout: parameters are grouped by how many values they
        /// have, one group per distinct count, in the order each count first appears. For example,
        /// value counts [1, 3, 1, 2] give three groups: the two one-valued parameters, then the
        /// three-valued one, then the two-valued one. No value captions are set, and any other
        /// group name adds nothing.
        /// </summary>
        private static void CreateGx04(GsmParamGroup gsmParamGroup, DeviceNodeStorage node, CommonPage page)
        {
            if (gsmParamGroup.Name["ru-RU"] == "Общие настройки")
            {
                List<GsmParameter> usedParameters = new List<GsmParameter>();
                // GroupBy keeps the source order inside each bucket and orders the buckets by
                // first appearance.
                foreach (var paramGr in gsmParamGroup.GroupParam.Where(x => !usedParameters.Contains(x)).GroupBy(x => x.GsmValues.Count))
                {
                    var group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[9]" };
                    group.ShowTitle = false;
                    group.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                    foreach (var param in paramGr)
                    {
                        group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param, group));
                    }
                    page.Groups.Add(group);
                }
            }
        }

        /// <summary>
        /// Detailed Gx04 layout, built like CreateNx02 but with header 34 hidden from General
        /// settings, a two-column header 69 group, and extra sections for headers 48, 71 and 88.
        /// </summary>
        private static void CreateGx04_2_20(GsmParamGroup gsmParamGroup, DeviceNodeStorage node, CommonPage page)
        {
            // The culture key is worked out once and reused; any culture other than ru-RU reads
            // en-GB text.
            var culture = Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB";

            if (gsmParamGroup.Name["ru-RU"] == "Общие настройки")
            {
                List<GsmParameter> usedParameters = new List<GsmParameter>();
                // Adds 34 to the Nx01 ignore list, so header 34 stays out of the shared
                // single-value group.
                List<int> ignoreStackHeader = [69, 66, 70, 68, 34];

                var SignalGroupParam = gsmParamGroup.GroupParam.FirstOrDefault(x => x.Header == 68);
                var mnt_SetBelParam = gsmParamGroup.GroupParam.FirstOrDefault(x => x.Header == 34);
                // Header 34 is recorded as used without being placed, which also keeps it out of
                // the per-parameter loop, so General settings shows it nowhere.
                if (mnt_SetBelParam is not null)
                    usedParameters.Add(mnt_SetBelParam);
                if (SignalGroupParam is not null)
                {
                    var group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[10]" };
                    group.ShowTitle = false;
                    group.CheckBoxShow = true;
                    group.Caption = SignalGroupParam.Title[culture];
                    group.ParValueCaptions = new List<string>()
                    {
                        SignalGroupParam.Title[culture],
                        Main.GetString("Additional", ResourceSource.Plagin)
                    };
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(SignalGroupParam, group));
                    page.Groups.Add(group);
                    usedParameters.Add(SignalGroupParam);
                }

                // Single-valued parameters outside the ignore list go into the shared group.
                var allParams = gsmParamGroup.GroupParam.Where(x => x.GsmValues.Count == 1 && !ignoreStackHeader.Contains(x.Header)).ToList();
                try
                {
                    // First throws when no header 59 exists, and the empty catch turns that into
                    // simply not appending it.
                    allParams.Add(gsmParamGroup.GroupParam.First(x => x.Header == 59));
                }
                catch (Exception) { }
                usedParameters.AddRange(allParams);

                var groupOther = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[11]" };
                groupOther.ShowTitle = false;
                groupOther.Caption = gsmParamGroup.Name[culture];
                foreach (var param1 in allParams)
                {
                    groupOther.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, groupOther));
                }
                page.Groups.Add(groupOther);

                // Unlike header 59, a missing header 69 is not caught: First throws
                // InvalidOperationException out through GetPageFromGsm.
                var tpDcParam = gsmParamGroup.GroupParam.First(x => x.Header == 69);
                usedParameters.Add(tpDcParam);

                GroupExt tpParamGroup = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[12]" };
                tpParamGroup.ShowTitle = false;
                tpParamGroup.Caption = Main.GetString("NetType", ResourceSource.Plagin);
                // Two fixed captions, NetType and FreqRange, label the values of the single 69
                // parameter.
                tpParamGroup.ParValueCaptions = [Main.GetString("NetType", ResourceSource.Plagin), Main.GetString("FreqRange", ResourceSource.Plagin)];

                tpParamGroup.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(tpDcParam, tpParamGroup));
                page.Groups.Add(tpParamGroup);

                // Deferred query over headers 66 and 70, read once by AddRange and once by the
                // loop below.
                var reserve = gsmParamGroup.GroupParam.Where(x => x.Header == 66 || x.Header == 70);
                usedParameters.AddRange(reserve);

                GroupExt serverGroupParmas = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[13]" };
                serverGroupParmas.Caption = Main.GetString("LoadersSettings", ResourceSource.Plagin);
                serverGroupParmas.ShowTitle = false;
                serverGroupParmas.ParValueCaptions = [Main.GetString("Port", ResourceSource.Plagin), Main.GetString("IpOrDns", ResourceSource.Plagin)];
                foreach (var item in reserve)
                {
                    serverGroupParmas.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(item, serverGroupParmas));
                }
                page.Groups.Add(serverGroupParmas);

                // Remaining parameters each get their own group, with captions sorted by ShowIndex
                // and SystemValue entries skipped.
                foreach (var param in gsmParamGroup.GroupParam.Where(x => !usedParameters.Contains(x)))
                {
                    GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[16]" };
                    group.ShowTitle = false;
                    group.Caption = param.GetTitle(Main.CurrentCulture.Name);
                    List<string> valueCaptions = new List<string>();
                    foreach (var item in param.GsmValues.OrderBy(x => x.ShowIndex))
                    {
                        if (item.EditorType != GsmEditorType.SystemValue)
                            valueCaptions.Add(item.ValueName[culture]);
                    }
                    group.ParValueCaptions = valueCaptions;
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param, group));
                    page.Groups.Add(group);
                }
            }

            // Header 97 section, built the same way as in CreateNx01 but with distinct Symbols for
            // its two groups.
            if (gsmParamGroup.GroupParam.Any(x => x.Header == 97))
            {
                var param = gsmParamGroup.GroupParam.First(x => x.Header == 97);
                GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[17]" };
                group.ShowTitle = false;
                group.Caption = gsmParamGroup.Name[culture];
                List<string> valueCaptions = new List<string>();
                foreach (var item in param.GsmValues)
                {
                    valueCaptions.Add(item.ValueName[culture]);
                }
                group.ParValueCaptions = valueCaptions;
                group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param, group));
                page.Groups.Add(group);

                // Holds every non-97 parameter. First below throws when 97 is the only header
                // present.
                GroupExt group2 = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[18]" };
                group2.Caption = gsmParamGroup.Name[culture];
                List<string> valueCaptions2 = new List<string>();
                // Captions come from the first non-97 parameter, sorted by ShowIndex.
                foreach (var item in gsmParamGroup.GroupParam.Where(x => x.Header != 97).First().GsmValues.OrderBy(x => x.ShowIndex).ToList())
                {
                    valueCaptions2.Add(item.ValueName[culture]);
                }
                group2.ParValueCaptions = valueCaptions2;
                foreach (var param1 in gsmParamGroup.GroupParam.Where(x => x.Header != 97))
                {
                    group2.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group2));
                }
                page.Groups.Add(group2);
            }

            // Header 176 section: every parameter in one group, captioned from the first
            // parameter's values in stored order.
            if (gsmParamGroup.GroupParam.Any(x => x.Header == 176))
            {
                GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[19]" };
                group.Caption = gsmParamGroup.Name[culture];
                group.ShowTitle = false;
                var values = gsmParamGroup.GroupParam.First().GsmValues;
                List<string> valueCaptions = new List<string>();
                foreach (var item in values)
                {
                    valueCaptions.Add(item.ValueName[culture]);
                }
                group.ParValueCaptions = valueCaptions;
                foreach (var param1 in gsmParamGroup.GroupParam)
                {
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group));
                }
                page.Groups.Add(group);
            }
            // Header 48 section: headers 49 and 50 share one table, then 48 and 51 each get a
            // single-parameter group after it.
            if (gsmParamGroup.GroupParam.Any(x => x.Header == 48))
            {
                GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[20]" };
                group.ShowTitle = false;
                group.Caption = gsmParamGroup.Name[culture];
                // Captions come from whichever of 49 or 50 appears first in GroupParam, sorted by
                // ShowIndex. First throws when neither exists, even though 48 does.
                var fixSorted = gsmParamGroup.GroupParam.Where(x => x.Header == 49 || x.Header == 50).First().GsmValues.OrderBy(val => val.ShowIndex);
                var values = fixSorted.ToList();

                List<string> valueCaptions = new List<string>();
                foreach (var item in values)
                {
                    valueCaptions.Add(item.ValueName[culture]);
                }
                group.ParValueCaptions = valueCaptions;
                foreach (var param1 in gsmParamGroup.GroupParam.Where(x => x.Header == 49 || x.Header == 50))
                {
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group));
                }
                page.Groups.Add(group);

                // CreateGroupSingleParam throws when its header is missing. A group with 48 but no
                // 51 therefore throws on the second call, after the table and the 48 group are
                // already on the page.
                CreateGroupSingleParam(gsmParamGroup, node, page, 48);
                CreateGroupSingleParam(gsmParamGroup, node, page, 51);
            }

            // The Any guards mean the throw inside CreateGroupSingleParam cannot happen for 71 or
            // 88.
            if (gsmParamGroup.GroupParam.Any(x => x.Header == 71))
            {
                CreateGroupSingleParam(gsmParamGroup, node, page, 71);
            }
            if (gsmParamGroup.GroupParam.Any(x => x.Header == 88))
            {
                CreateGroupSingleParam(gsmParamGroup, node, page, 88);
            }
        }

        /// <summary>
        /// Adds one group holding every parameter whose Header equals paramHeader, captioned with
        /// the source group's name and with the first match's values sorted by ShowIndex. When
        /// nothing matches, it throws a plain Exception with a Russian message and adds no group.
        /// Every group built here shares the Symbol suffix group[21].
        /// </summary>
        private static void CreateGroupSingleParam(GsmParamGroup gsmParamGroup, DeviceNodeStorage node, CommonPage page, int paramHeader)
        {
            var culture = Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB";
            GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[21]" };
            group.ShowTitle = false;
            group.Caption = gsmParamGroup.Name[culture];
            // Deferred query, enumerated by Any, FirstOrDefault and the loop below.
            var param = gsmParamGroup.GroupParam.Where(x => x.Header == paramHeader);
            if (param == null || !param.Any())
                throw new Exception($"Не найден параметр с header = {paramHeader}");
            // Only the first match supplies captions, even if several parameters share the header.
            var fixSorted = param.FirstOrDefault().GsmValues.OrderBy(val => val.ShowIndex);
            var values = fixSorted.ToList();

            List<string> valueCaptions = new List<string>();
            foreach (var item in values)
            {
                valueCaptions.Add(item.ValueName[culture]);
            }
            group.ParValueCaptions = valueCaptions;
            // Every matching parameter is added, not just the first.
            foreach (var para in param)
            {
                group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(para, group));
            }
            page.Groups.Add(group);
        }

        /// <summary>
        /// Ctrl counterpart of CreateGroupSingleParam, matching on CtrlHeader. It shows a checkbox,
        /// and when no parameter matches it adds nothing instead of throwing.
        /// </summary>
        private static void CreateGroupSingleParamCtrl(GsmParamGroup gsmParamGroup, DeviceNodeStorage node, CommonPage page, string paramHeader)
        {
            var culture = Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB";
            GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[22]" };
            group.ShowTitle = false;
            group.CheckBoxShow = true;
            group.Caption = gsmParamGroup.Name[culture];
            var param = gsmParamGroup.GroupParam.Where(x => x.CtrlHeader == paramHeader);

            // With no match the group is built but never added to the page.
            if (param != null && param.Any())
            {
                var fixSorted = param.FirstOrDefault().GsmValues.OrderBy(val => val.ShowIndex);
                var values = fixSorted.ToList();

                List<string> valueCaptions = new List<string>();
                foreach (var item in values)
                {
                    valueCaptions.Add(item.ValueName[culture]);
                }
                group.ParValueCaptions = valueCaptions;
                foreach (var para in param)
                {
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSMCtrl(para, group));
                }
                page.Groups.Add(group);
            }
        }

        /// <summary>
        /// Same General settings, header 97 and header 176 sections as CreateNx01, with two
        /// differences: header 69 gets a network type group and is marked used, and a header 84
        /// section is added.
        /// </summary>
        private static void CreateNx02(GsmParamGroup gsmParamGroup, DeviceNodeStorage node, CommonPage page)
        {
            if (gsmParamGroup.Name["ru-RU"] == "Общие настройки")
            {
                List<GsmParameter> usedParameters = new List<GsmParameter>();
                // Same ignore list as Nx01, but here 69 is placed in its own group below and
                // marked used, so it never reaches the per-parameter loop.
                List<int> ignoreStackHeader = [69, 66, 70, 68];

                var param = gsmParamGroup.GroupParam.FirstOrDefault(x => x.Header == 68);
                if (param != null)
                {
                    var group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[23]" };
                    group.ShowTitle = false;
                    group.CheckBoxShow = true;
                    group.Caption = param.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                    group.ParValueCaptions = new List<string>()
                    {
                        param.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"],
                        Main.GetString("Additional", ResourceSource.Plagin)
                    };
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param, group));
                    page.Groups.Add(group);
                    usedParameters.Add(param);
                }

                var allParams = gsmParamGroup.GroupParam.Where(x => x.GsmValues.Count == 1 && !ignoreStackHeader.Contains(x.Header)).ToList();
                try
                {
                    allParams.Add(gsmParamGroup.GroupParam.First(x => x.Header == 59));
                }
                catch (Exception) { }

                usedParameters.AddRange(allParams);

                var groupOther = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[24]" };
                groupOther.ShowTitle = false;
                groupOther.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                foreach (var param1 in allParams)
                {
                    groupOther.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, groupOther));
                }
                page.Groups.Add(groupOther);

                // Nothing catches First here, so General settings for Nx02 needs a header 69
                // parameter or the whole page build throws.
                var tpDcParam = gsmParamGroup.GroupParam.First(x => x.Header == 69);
                usedParameters.Add(tpDcParam);


                GroupExt tpParamGroup = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[25]" };
                tpParamGroup.ShowTitle = false;
                tpParamGroup.Caption = Main.GetString("NetType", ResourceSource.Plagin);
                // Three fixed captions label the 69 parameter's values: NetType, FreqRange and
                // NetPriority, one more than in the Gx04 layout.
                tpParamGroup.ParValueCaptions = [Main.GetString("NetType", ResourceSource.Plagin), Main.GetString("FreqRange", ResourceSource.Plagin), Main.GetString("NetPriority", ResourceSource.Plagin)];

                tpParamGroup.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(tpDcParam, tpParamGroup));
                page.Groups.Add(tpParamGroup);

                var reserve = gsmParamGroup.GroupParam.Where(x => x.Header == 66 || x.Header == 70);
                usedParameters.AddRange(reserve);

                GroupExt serverGroupParmas = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[26]" };
                serverGroupParmas.Caption = Main.GetString("LoadersSettings", ResourceSource.Plagin);
                serverGroupParmas.ShowTitle = false;
                serverGroupParmas.ParValueCaptions = [Main.GetString("Port", ResourceSource.Plagin), Main.GetString("IpOrDns", ResourceSource.Plagin)];
                foreach (var item in reserve)
                {
                    serverGroupParmas.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(item, serverGroupParmas));
                }
                page.Groups.Add(serverGroupParmas);

                // Parameters left after the dedicated, shared, network type and loader groups each
                // get their own group.
                foreach (var param1 in gsmParamGroup.GroupParam.Where(x => !usedParameters.Contains(x)))
                {
                    GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[27]" };
                    group.ShowTitle = false;
                    group.Caption = param1.GetTitle(Main.CurrentCulture.Name);
                    List<string> valueCaptions = new List<string>();
                    foreach (var item in param1.GsmValues.OrderBy(x => x.ShowIndex))
                    {
                        if (item.EditorType != GsmEditorType.SystemValue)
                            valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                    }
                    group.ParValueCaptions = valueCaptions;


                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group));
                    page.Groups.Add(group);
                }
            }

            // Header 97 section: the 97 parameter alone, then every other parameter in a second
            // group captioned from the first non-97 parameter.
            if (gsmParamGroup.GroupParam.Any(x => x.Header == 97))
            {
                var param = gsmParamGroup.GroupParam.First(x => x.Header == 97);
                GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[28]" };
                group.ShowTitle = false;
                group.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                List<string> valueCaptions = new List<string>();
                foreach (var item in param.GsmValues)
                {
                    valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                group.ParValueCaptions = valueCaptions;
                group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param, group));
                page.Groups.Add(group);

                GroupExt group2 = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[29]" };
                group2.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                List<string> valueCaptions2 = new List<string>();
                foreach (var item in gsmParamGroup.GroupParam.Where(x => x.Header != 97).First().GsmValues.OrderBy(x => x.ShowIndex).ToList())
                {
                    valueCaptions2.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                group2.ParValueCaptions = valueCaptions2;
                foreach (var param1 in gsmParamGroup.GroupParam.Where(x => x.Header != 97))
                {
                    group2.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group2));
                }
                page.Groups.Add(group2);
            }
            // Header 176 section: every parameter in one group captioned from the first
            // parameter's stored values.
            if (gsmParamGroup.GroupParam.Any(x => x.Header == 176))
            {
                GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[30]" };
                group.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                group.ShowTitle = false;
                var values = gsmParamGroup.GroupParam.First().GsmValues;
                List<string> valueCaptions = new List<string>();
                foreach (var item in values)
                {
                    valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                group.ParValueCaptions = valueCaptions;
                foreach (var param1 in gsmParamGroup.GroupParam)
                {
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group));
                }
                page.Groups.Add(group);
            }
            // Header 84 section, built like the 176 one. A group containing both 176 and 84 gets
            // both groups, each holding every parameter.
            if (gsmParamGroup.GroupParam.Any(x => x.Header == 84))
            {
                GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[31]" };
                group.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                group.ShowTitle = false;
                var values = gsmParamGroup.GroupParam.First().GsmValues;
                List<string> valueCaptions = new List<string>();
                foreach (var item in values)
                {
                    valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                group.ParValueCaptions = valueCaptions;
                foreach (var param1 in gsmParamGroup.GroupParam)
                {
                    group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group));
                }
                page.Groups.Add(group);
            }
        }
        /// <summary>
        /// Gx01 layout, chosen by content rather than group name. A group containing header 84
        /// becomes a single table and the method returns early. Any other group gets a header 34
        /// group, one shared group of single-valued parameters, and one group for each remaining
        /// parameter.
        /// </summary>
        private static void CreateGx01(GsmParamGroup gsmParamGroup, DeviceNodeStorage node, CommonPage page)
        {

            if (gsmParamGroup.GroupParam.Any(x => x.Header == 84))
            {
                GroupExt group1 = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[32]" };
                group1.ShowTitle = false;
                group1.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                var values = gsmParamGroup.GroupParam.First().GsmValues;
                List<string> valueCaptions = new List<string>();
                foreach (var item in values)
                {
                    valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                }
                group1.ParValueCaptions = valueCaptions;

                foreach (var param1 in gsmParamGroup.GroupParam)
                {
                    group1.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group1));
                }
                page.Groups.Add(group1);
                // Early return: none of the sections below are built for a group that contains
                // header 84.
                return;
            }
            List<GsmParameter> usedParameters = new List<GsmParameter>();


            // The header 34 group has no checkbox. Its captions are the parameter's title and the
            // FreqRange resource text.
            var param = gsmParamGroup.GroupParam.FirstOrDefault(x => x.Header == 34);
            if (param != null)
            {
                var group3 = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[33]" };
                group3.ShowTitle = false;
                group3.CheckBoxShow = false;
                group3.Caption = param.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
                group3.ParValueCaptions = new List<string>()
                {
                    param.Title[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"],
                    Main.GetString("FreqRange", ResourceSource.Plagin),
                };
                group3.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param, group3));
                page.Groups.Add(group3);
                usedParameters.Add(param);
            }

            // Keeps single-valued parameters whose Header differs from every placed parameter's
            // Header. The test compares headers, not instances, so a second parameter with header
            // 34 is kept out of this group and left to the per-parameter loop.
            var need = gsmParamGroup.GroupParam.Where(x => x.GsmValues.Count == 1 && !usedParameters.Any(y => y.Header == x.Header)).ToList();
            GroupExt group2 = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[34]" };
            group2.ShowTitle = false;
            group2.Caption = gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
            foreach (var item in need)
            {
                group2.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(item, group2));
            }
            usedParameters.AddRange(need);

            // Unlike the other layouts, the shared group is added only when it holds at least one
            // parameter.
            if (group2.Parameters.Count > 0)
            {
                page.Groups.Add(group2);
            }



            // Every parameter not placed above gets its own group, in GroupParam order.
            foreach (var param1 in gsmParamGroup.GroupParam.Where(x => !usedParameters.Contains(x)))
            {
                GroupExt group = new GroupExt(node) { Symbol = $"GSMConfiguration_{page.Symbol}_group[35]" };
                group.ShowTitle = false;
                group.Caption = param1.GetTitle(Main.CurrentCulture.Name);
                List<string> valueCaptions = new List<string>();
                foreach (var item in param1.GsmValues.OrderBy(x => x.ShowIndex))
                {
                    if (item.EditorType != GsmEditorType.SystemValue)
                    {
                        // A balance template value contributes two captions, its plus and minus
                        // names, so the caption count can exceed the value count. For example,
                        // values A, B (balance template) and C (SystemValue) in ShowIndex order
                        // give captions A, B-plus and B-minus.
                        if (item is GsmValueBalanceTemplate diffValue)
                        {
                            valueCaptions.Add(diffValue.TemplatePlusName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                            valueCaptions.Add(diffValue.TemplateMinusName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                        }
                        else
                            valueCaptions.Add(item.ValueName[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"]);
                    }
                }
                group.ParValueCaptions = valueCaptions;
                group.Parameters.Add(ParameterCreator.ReturnATParametrFromGSM(param1, group));
                page.Groups.Add(group);
            }
        }

    }
}
