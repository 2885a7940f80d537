/*
 * Builds, once, a fixed tree of navigation entries for a meter library, where each entry is a
 * resource-style key that may be paired with an icon from ResourceIcons. The chain starts at
 * TreeNodeSkeletonBuilder.Create. AddNode opens a top-level entry, WithChild attaches children to
 * it, and a WithChild callback receives a nested builder for deeper levels. Commit closes the
 * current top-level entry so the next AddNode can follow, and Build turns the accumulated chain
 * into the TreeSkeleton exposed here.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon
{
    /// <summary>
    /// Holds nothing but the skeleton, so every reader gets the same tree.
    /// </summary>
    public static class DefaultLibraryTreeSkeleton
    {
        /// <summary>
        /// A get-only auto-property with an initializer runs the whole chain once, when the type is
        /// initialized, and returns that single instance on every read. The top-level order follows
        /// the AddNode calls: information, load management, commands, configuration, state, data,
        /// journals. Each of them is closed by Commit before the next AddNode and before Build.
        /// </summary>
        public static TreeSkeleton Skeleton { get; } = TreeNodeSkeletonBuilder.Create()
                        .AddNode("AT_LIB_NODE_INFORMATION").Commit()
                        .AddNode("AT_LIB_NODE_LOAD_MANAGEMENT").Commit()
                        .AddNode("AT_LIB_NODE_COMMANDS").Commit()
                        .AddNode("AT_LIB_NODE_CONFIGURATION")
                            .WithChild("AT_LIB_NODE_TIME", ResourceIcons.Time)
                            .WithChild("AT_LIB_NOTE_TARIFICATION", ResourceIcons.Tariffing, sub =>
                            {
                                // Inside a callback, sub is the builder for the entry that owns
                                // the callback, so these calls add grandchildren under the
                                // tarification entry. The scheduler entry then nests the active,
                                // passive and special-days entries one level further down, through
                                // subsub.
                                sub.WithChild("AT_LIB_NODE_TARIFF_PROGRAMM", ResourceIcons.TariffProgram);
                                sub.WithChild("AT_LIB_NODE_TARIFF_SCHEDULER", ResourceIcons.Tariffing, subsub =>
                                {
                                    subsub.WithChild("AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE", ResourceIcons.TariffSchedulerActive);
                                    subsub.WithChild("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE", ResourceIcons.TariffSchedulerPassive);
                                    subsub.WithChild("AT_LIB_NODE_SPECIAL_DAYS", ResourceIcons.TariffSchedulerSpecialDays);
                                });
                            })
                            .WithChild("AT_LIB_NODE_RELAY_AND_TELEMETRY", ResourceIcons.Relay, sub =>
                            {
                                // The four signal relay entries share one icon and differ only by
                                // their numbered keys; the separate telemetry entry below reuses
                                // the same icon.
                                sub.WithChild("AT_LIB_NODE_RELAY_AND_TELEMETRY_GENERAL", ResourceIcons.RelayCommon);
                                sub.WithChild("AT_LIB_NODE_RELAY_LOAD", ResourceIcons.RelayLoad);
                                sub.WithChild("AT_LIB_NODE_RELAY_SIGNAL_1", ResourceIcons.RelaySignal);
                                sub.WithChild("AT_LIB_NODE_RELAY_SIGNAL_2", ResourceIcons.RelaySignal);
                                sub.WithChild("AT_LIB_NODE_RELAY_SIGNAL_3", ResourceIcons.RelaySignal);
                                sub.WithChild("AT_LIB_NODE_RELAY_SIGNAL_4", ResourceIcons.RelaySignal);
                            })
                            .WithChild("AT_LIB_NODE_TELEMETRY", ResourceIcons.RelaySignal)
                            .WithChild("AT_LIB_NODE_POWER_QUALITY_CONTROL_PAGE", ResourceIcons.PowerQuality)
                            .WithChild("AT_LIB_NOTE_NETWORK_AND_CONSUMPTION_MODE_CONTROL_PAGE", ResourceIcons.PowerQuality)
                            .WithChild("AT_LIB_NODE_INTERFACES", ResourceIcons.InterfaceExchange)
                            .WithChild("AT_LIB_NODE_INITIATIVE_MESSAGES", ResourceIcons.InitiativeMessages)
                            .WithChild("AT_LIB_NODE_INDICATION_ORDER", ResourceIcons.Indication, sub =>
                            {
                                // Here, and for the leaves in the data branch, WithChild gets only
                                // a key, so no icon is named in this code.
                                sub.WithChild("AT_LIB_NODE_DISPLAY_BY_FRAMES");
                            })
                            .WithChild("AT_LIB_NODE_SECURITY_SETTINGS", ResourceIcons.Security)
                            .WithChild("AT_LIB_NODE_OTHER", ResourceIcons.Other)
                        .Commit()
                        .AddNode("AT_LIB_NODE_STATE")
                            .WithChild("AT_LIB_NODE_STATE_GENERAL", ResourceIcons.Other)
                            .WithChild("AT_LIB_NODE_STATE_CURRENT", ResourceIcons.Other)
                            .WithChild("AT_LIB_NODE_STATE_NETWORK_QUALITY_PARAMETERS", ResourceIcons.PowerQuality)
                            .WithChild("AT_LIB_NODE_STATE_EXTERNAL_INFLUENCES", ResourceIcons.Other)
                            .WithChild("AT_LIB_NODE_CURRENT_RELAY_STATE", ResourceIcons.Relay)
                            .WithChild("AT_LIB_NODE_STATE_OTHER", ResourceIcons.Other)
                        .Commit()
                        .AddNode("AT_LIB_NODE_DATA")
                            .WithChild("AT_LIB_NODE_DATA_INSTANT_GROUP", null, sub =>
                            {
                                // Each group in the data branch passes null for the icon by
                                // position so that the callback for its children can be supplied.
                                sub.WithChild("AT_LIB_NODE_CURRENT");
                                sub.WithChild("AT_LIB_NODE_PARAMETERS");
                            })
                            .WithChild("AT_LIB_NODE_DATA_INTEGRAL", null, sub =>
                            {
                                sub.WithChild("AT_LIB_NODE_END_OF_DAY");
                                sub.WithChild("AT_LIB_NODE_END_OF_MONTH");
                            })
                            .WithChild("AT_LIB_NODE_DATA_INTERVAL", null, sub =>
                            {
                                sub.WithChild("AT_LIB_NODE_PROFILE");
                            })
                            .WithChild("AT_LIB_NODE_DATA_OTHER", null, sub=>
                            {
                                // The keys in this group mix the AT_LIB_NODE_ prefix with other
                                // AT_ forms, and each string is passed to the builder as written.
                                sub.WithChild("AT_INTERVAL_MAXIMUM_ACTIVE_POWER_NODE");
                                sub.WithChild("AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS");
                                sub.WithChild("AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_NODE");
                                sub.WithChild("AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_NODE");
                                sub.WithChild("AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_NODE");
                                sub.WithChild("AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_NODE");
                                sub.WithChild("AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_NODE");
                            })
                        .Commit()
                        .AddNode("AT_LIB_JOURNALS")
                        .Commit()
                        .Build();
    }
}
