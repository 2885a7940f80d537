/*
 * Builds an external tree node for one GSM parameter group, with its page produced by PageCreator.
 * The page's exchange is routed to the plugin's exchange method for the given storage. The page
 * also gets an id that is unique within that storage's CustomPagesIds list.
 */
using System.Linq;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Pages;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Creators;

public class TreeNodeCreator
{
    public static TreeNode ReturnNode(GsmParamGroup gsmParamGroup, ModuleType type, IShell shell,
        ILogger logger,
        Main mainClass, DeviceNodeStorage node,
        GsmModelLib.Utils.ModuleVers[] versRange)
    {
        TreeNode treeNode = new TreeNode();
        // The symbol always uses the en-GB name, so it does not change with culture. The group
        // must have an en-GB entry.
        treeNode.Symbol = "GsmConfigurator_RNode" + gsmParamGroup.Name["en-GB"];
        treeNode.Caption =
            gsmParamGroup.Name[Main.CurrentCulture.Name == "ru-RU" ? "ru-RU" : "en-GB"];
        CommonPage pageFromGsm =
            PageCreator.GetPageFromGsm(gsmParamGroup, type, shell, logger, mainClass, node, versRange);
        pageFromGsm.ExchangeDel = async (context, token) =>
        {
            // The exchange runs only while Main._IsExecute is false; SubExchangeStarted is cleared
            // here only when the exchange throws, and the fault goes on to the page's exchange.
            if (!Main._IsExecute)
            {
                // Set before the await, so the flag is raised while the exchange runs.
                Main.SubExchangeStarted = true;
                try
                {
                    await mainClass.ExchangeDelegateMethod(context, token, node);
                }
                catch
                {
                    Main.SubExchangeStarted = false;
                    throw;
                }
            }
        };
        if (node.CustomPagesIds.Count > 0)
        {
            // The next id is one above the current highest. For example, ids 0, 1 and 4 give 5,
            // and gaps are not reused.
            int Id = node.CustomPagesIds.OrderBy(x => x.Id).Last().Id + 1;
            node.CustomPagesIds.Add((pageFromGsm._ModuleType, Id));
            pageFromGsm.SetId(Id);
        }
        else
        {
            // The first page recorded for a storage gets id 0.
            node.CustomPagesIds.Add((pageFromGsm._ModuleType, 0));
            pageFromGsm.SetId(0);
        }

        treeNode.IsExternal = true;
        treeNode.PageObj = pageFromGsm;
        return treeNode;
    }
}
