/*
 * Shows four direct relay parameters in one editable table. On exchange, it sends each applied
 * relay's chosen command to the session. Exchange does not use the fields by name: it finds the
 * parameters by reflecting over this page's non-public instance fields. For each one, meta
 * attributes on the parameter's type supply both the argument and the function to invoke.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.Libs.CE308.Pages.Commands.RelayAndTelemetry.Command;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Commands.RelayAndTelemetry
{
    [AtNode("AT_LIB_NODE_COMMANDS/AT_LIB_NODE_RELAY_AND_TELEMETRY")]
    [AtLibraryKey("AT_COMMANDS_PAGE")]
    public class CommandPage : Page
    {
        /// <summary>
        /// Exchange reaches these only through reflection, so a relay parameter that is not kept in
        /// a non-public instance field of type Parameter is never executed.
        /// </summary>
        private readonly Parameter _COMMAND_DIRECT_LOAD_RELAY;
        private readonly Parameter _COMMAND_DIRECT_SIGNAL1_RELAY;
        private readonly Parameter _COMMAND_DIRECT_SIGNAL2_RELAY;
        private readonly Parameter _COMMAND_DIRECT_SIGNAL3_RELAY;

        public CommandPage(DeviceVersion version, 
            [AtLibraryKey("AT_COMMAND_DIRECT_LOAD_RELAY")] Parameter COMMAND_DIRECT_LOAD_RELAY, 
            [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL1_RELAY")] Parameter COMMAND_DIRECT_SIGNAL1_RELAY, 
            [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL2_RELAY")] Parameter COMMAND_DIRECT_SIGNAL2_RELAY, 
            [AtLibraryKey("AT_COMMAND_DIRECT_SIGNAL3_RELAY")] Parameter COMMAND_DIRECT_SIGNAL3_RELAY)
        {
            Editable = false;

            Groups = [
                new Group
                {
                    // The column captions match the two ParValues that every
                    // DirectRelayControlParameter holds: the relay name, then the command choice.
                    ParValueCaptions = [Main.GetString("RELAY_TYPE"), Main.GetString("RELAY_COMMAND_TYPE")],
                    Editable = true,
                    Visible = true,
                    ShowTable = true,
                    Parameters = [COMMAND_DIRECT_LOAD_RELAY, COMMAND_DIRECT_SIGNAL1_RELAY, COMMAND_DIRECT_SIGNAL2_RELAY, COMMAND_DIRECT_SIGNAL3_RELAY],
                    Caption = Main.GetString("RELAY_DIRECT_CONTROL")
                }
            ];

            _COMMAND_DIRECT_LOAD_RELAY = COMMAND_DIRECT_LOAD_RELAY;
            _COMMAND_DIRECT_SIGNAL1_RELAY = COMMAND_DIRECT_SIGNAL1_RELAY;
            _COMMAND_DIRECT_SIGNAL2_RELAY = COMMAND_DIRECT_SIGNAL2_RELAY;
            _COMMAND_DIRECT_SIGNAL3_RELAY = COMMAND_DIRECT_SIGNAL3_RELAY;
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            var selected = Commands.Where(x => x.State == AtCommandState.Applied);
          
            // Reflection does not fix the order of these fields, so relays are not guaranteed to
            // run in declaration order.
            var fields = GetType()
                       .GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                       .Where(x => x.FieldType.IsAssignableTo(typeof(Parameter)));

            foreach (var fi in fields)
            {
                if (fi.GetValue(this) is DirectRelayControlParameter relay)
                {
                    if (relay.State is not ParStates.Applied) continue;

                    var para = (fi.GetValue(this) as Parameter);
                    ArgumentNullException.ThrowIfNull(para, nameof(para));
                    // The HES_STATE_KEY meta attribute gives the only argument of the session
                    // call; if it is missing or null, this relay is skipped.
                    var meta = para.GetType().GetCustomAttributes<AtMetaAttribute<string>>()?.FirstOrDefault(x => x.Key == "HES_STATE_KEY");
                    if (meta is not { Value:not null }) continue;

                    var functions = relay.GetType()
                                         .GetCustomAttributes<AtMetaAttribute<string>>();

                    // Picks the meta attribute whose key equals the text of the value chosen in
                    // the second column.
                    var cmd = functions.FirstOrDefault(x => x.Key == relay.Values?[1]?.Value?.ToString());
                    // An unmatched selection ends the whole loop, not just this relay, so relays
                    // not yet visited stay unexecuted.
                    if (cmd is not { Value: not null }) break;

                    try
                    {
                        await context.Session.Invoke(cmd.Value, [meta.Value]);
                        para.ExecState = ParExecStates.Success;
                    }
                    catch (Exception)
                    {
                        // Records the failure and rethrows, so the caller sees the exception and
                        // no later relay is processed.
                        para.ExecState = ParExecStates.NotSuccess;
                        throw;
                    }
                }
            }
        }


        enum LoadRelayCommand
        {
            On,
            Off
        }
    }
}
