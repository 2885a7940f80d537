/*
 * Describes a fixed navigation tree as text keys, with optional icons, through one fluent builder
 * chain. Each AddNode opens a top-level entry and Commit closes it. Build at the end turns the
 * chain into the shared TreeSkeleton.
 */
using Oblatia.AdminTools.Libs.CE805M.Properties;
using Oblatia.AdminTools.Libs.CEDevice;

namespace Oblatia.AdminTools.Libs.CE805M.Common;

/// <summary>
/// Holds only the prebuilt skeleton; nothing here changes it after creation.
/// </summary>
public static class DefaultLibraryTreeSceleton
{
    /// <summary>
    /// The initializer runs once, when the class is first used, and every caller then shares the
    /// same instance through this getter-only property.
    /// </summary>
    public static TreeSkeleton Skeleton { get; } = TreeNodeSkeletonBuilder.Create()
        .AddNode("AT_LIB_NODE_INFORMATION")
            .Commit()

        .AddNode("AT_LIB_NODE_COMMANDS")
            .WithChild("1AT_LIB_NODE_CONFIGURATE_PAGE")
            .WithChild("AT_LIB_NODE_DELETE_DATA_PAGE")
            .WithChild("AT_LIB_NODE_DIRECT_ACCESS_TO_INTERFACES_PAGE")
            .WithChild("AT_LIB_NODE_RELAYS", null, b =>
            {
                // The lambda adds these keys one level deeper, under the relay child. The leading
                // digits are part of the key strings and are passed on unchanged.
                b.WithChild("1AT_LIB_NODE_READ_RELAY_STATE_PAGE");
                b.WithChild("2AT_LIB_NODE_RELAY_CONTROL_PAGE");
                b.WithChild("3AT_LIB_NODE_RESULTS_COMMAND_EXECUTE_PAGE");
            })
            .Commit()

        .AddNode("AT_LIB_NODE_CONFIGURATION")
            .WithChild("AT_LIB_NODE_USERS_PAGE")
            .WithChild("AT_LIB_NODE_GENERAL_PARAMETERS_PAGE")
            .WithChild("AT_LIB_NODE_NETWORK_INTERFACES", null, b =>
            {
                // These three keys sit under the network-interfaces child; null in that child's
                // icon slot means it gets no icon.
                b.WithChild("AT_LIB_NODE_GSM_GPRS_INTERFACES_PAGE");
                b.WithChild("AT_LIB_NODE_ETHERNET_PARAMETERS_PAGE");
                b.WithChild("AT_LIB_NODE_WIFI_PARAMETERS_PAGE");
            })
            .WithChild("AT_LIB_NODE_TASK_PARAMETERS_PAGE", null, b =>
            {
                // The first key here repeats the name of its parent key, with a leading 1, so
                // parent and child use different strings.
                b.WithChild("1AT_LIB_NODE_TASK_PARAMETERS_PAGE");
                b.WithChild("2AT_LIB_NODE_ACCOUNTING_GROUPS_PAGE");
                b.WithChild("3AT_LIB_NODE_NETWORK_PARAMETERS_PAGE");
                b.WithChild("4AT_LIB_NODE_COLLECTED_EVENTS_PAGE");
                b.WithChild("5AT_LIB_NODE_DATA_TYPES_PAGE");
            })
            .WithChild("AT_LIB_NODE_SPECIAL_PARAMETERS_PAGE")
            .Commit()

        .AddNode("AT_LIB_NODE_METERS", ResourcesIcons.Ico_Meter)
            .WithChild("AT_LIB_NODE_COMMUNICATION_CHANNELS_EXCHANGE_WITH_SCI_PAGE", ResourcesIcons.Ico_Channels)
            .WithChild("AT_LIB_NODE_METERS_LIST_PAGE", ResourcesIcons.Ico_Meter)
            .WithChild("AT_LIB_NODE_ACCESS_PASSWORDS_PAGE", ResourcesIcons.Ico_Password)
            .Commit()

        .AddNode("AT_LIB_NODE_STATE")
            .WithChild("AT_LIB_NODE_CIPF_PAGE")
            .WithChild("AT_LIB_NODE_RESULT_OF_EXCHANGE_MDI_PAGE")
            .WithChild("AT_LIB_NODE_STATUS_GSM_GPRS_INTERFACE_PAGE")
            .Commit()

        .AddNode("AT_LIB_NODE_DATA")
            .WithChild("AT_LIB_NODE_DATA_INSTANT_GROUP", null, b =>
            {
                // Gives three levels: the data node, then the instant group, then these leaves.
                b.WithChild("AT_LIB_NODE_CURRENT");
                b.WithChild("AT_LIB_NODE_PARAMETERS");
            })
            .WithChild("AT_LIB_NODE_DATA_INTEGRAL", null, b =>
            {
                b.WithChild("AT_LIB_NODE_END_OF_DAY");
                b.WithChild("AT_LIB_NODE_END_OF_MONTH");
            })
            .WithChild("AT_LIB_NODE_DATA_INTERVAL", null, b =>
            {
                // The interval group has only this one child. The journals node that follows gets
                // no children before Build is called.
                b.WithChild("AT_LIB_NODE_PROFILE");
            })
            .Commit()

        .AddNode("AT_LIB_JOURNALS")
            .Commit()

        .Build();
}
