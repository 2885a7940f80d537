/*
 * Clears the configuration model of the parser that matches a storage's current module type by
 * setting it to empty values and then calling UpdateValues on it. Module types other than the four
 * handled here leave the node unchanged.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginSDK.Abstractions;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Commands;

internal class ClearStateCommand : AtCommand
{
    public ClearStateCommand(string symbol) : base(symbol)
    {
    }

    public void ExecuteCommand(DeviceNodeStorage node)
    {
        switch (node.CurrentModuleType)
        {
            case ModuleType.Nx02:
                // Empty values are set before UpdateValues, so the update works on the cleared
                // state.
                node.Nx02Parser.Model.SetEmptyValues();
                node.Nx02Parser.Model.UpdateValues();
                break;
            case ModuleType.Gx04:
                // Gx04 has two parsers chosen by module version. Versions that CheckOnEntry places
                // in the range (0,0) to (2,20) use Gx04Parser, and all others use Gx042_20Parser.
                if (GsmModelLib.Utils.ModuleVers.CheckOnEntry(node.ModuleTypeAndVers[ModuleType.Gx04], new(0, 0),
                        new(2, 20)))
                {
                    node.Gx04Parser.Model.SetEmptyValues();
                    node.Gx04Parser.Model.UpdateValues();
                }
                else
                {
                    node.Gx042_20Parser.Model.SetEmptyValues();
                    node.Gx042_20Parser.Model.UpdateValues();
                }

                break;
            case ModuleType.Nx01:
                node.Nx01Parser.Model.SetEmptyValues();
                node.Nx01Parser.Model.UpdateValues();
                break;
            case ModuleType.Gx01:
                node.Gx01Parser.Model.SetEmptyValues();
                node.Gx01Parser.Model.UpdateValues();
                break;
        }
    }
}
