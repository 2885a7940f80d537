/*
 * Reads and writes a meter's per-port interface settings (protocol, active communication profile,
 * address, speed and two inactivity timeouts for the OPTO, COM1 and COM2 ports), its access
 * passwords, its configurator security level, its high-level GMAC policy and its keys, through a
 * device session. Exchange runs the interface step first and the password step second. The
 * interface step reads the device's active-profile snapshot once, looks up which ports exist, and
 * then runs Read or Write for each port that has an allowed parameter. Port writes go through a
 * protocol/profile compatibility check so that the device is never sent a pairing that
 * CheckProtocolProfile rejects. Results are reported by setting each parameter's ExecState and by
 * logging through the runtime.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Meter;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Extensions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.MasterMeter;
using Oblatia.Cloud.Primitives.Exchange.SecureSetup;
using Oblatia.CloudAdapter.AbstractTypes;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces
{


    /// <summary>
    /// Страница интерфейсов
    /// </summary>
    [AtLibraryKey("AT_INTERFACES_PAGE"), AtNode("AT_LIB_NODE_CONFIGURATION/AT_LIB_NODE_INTERFACES", NodesTypes.ServicePage)]
    public class InterfacesPage : Page
    {
        /// <summary>
        /// One field per port setting, kept so that GetParameters can build the per-port
        /// dictionaries that Read, Write and WritePortAndActiveProfile look up by key.
        /// </summary>
        private readonly Parameter _AT_INTERFACES_OPTO_PROTOCOL; 
        private readonly Parameter _AT_INTERFACES_COM1_PROTOCOL; 
        private readonly Parameter _AT_INTERFACES_COM2_PROTOCOL; 
        private readonly Parameter _AT_INTERFACES_OPTO_ACTIVE_COM_PORT;
        private readonly Parameter _AT_INTERFACES_COM1_ACTIVE_COM_PORT;
        private readonly Parameter _AT_INTERFACES_COM2_ACTIVE_COM_PORT;
        private readonly Parameter _AT_INTERFACES_OPTO_DLMS_ADDRESS; 
        private readonly Parameter _AT_INTERFACES_COM1_DLMS_ADDRESS; 
        private readonly Parameter _AT_INTERFACES_COM2_DLMS_ADDRESS; 
        private readonly Parameter _AT_INTERFACES_OPTO_SPEED; 
        private readonly Parameter _AT_INTERFACES_COM1_SPEED; 
        private readonly Parameter _AT_INTERFACES_COM2_SPEED; 
        private readonly Parameter _AT_INTERFACES_OPTO_HDLC_TIMEOUT; 
        private readonly Parameter _AT_INTERFACES_COM1_HDLC_TIMEOUT; 
        private readonly Parameter _AT_INTERFACES_COM2_HDLC_TIMEOUT; 
        private readonly Parameter _AT_INTERFACES_OPTO_TCP_UDP_TIMEOUT; 
        private readonly Parameter _AT_INTERFACES_COM1_TCP_UDP_TIMEOUT; 
        private readonly Parameter _AT_INTERFACES_COM2_TCP_UDP_TIMEOUT; 
        /// <summary>
        /// Password, security-level, GMAC-policy and key parameters, handled only by
        /// PasswordsExchange and Keys.
        /// </summary>
        private readonly Parameter _readerPasswordParameter;
        private readonly Parameter _configuratorPasswordParameter;
        private readonly Parameter _configuratorSecurityLevelParameter;
        private readonly Parameter _highLevelGmacSecurityPolicy;
        private readonly Parameter _encriptionKeyParameter;
        private readonly Parameter _authenticationKeyParameter;
        private readonly Parameter _masterKeyParameter;
        /// <summary>
        /// Used only for LogError, which reports validation failures, absent ports and exchange
        /// errors.
        /// </summary>
        private readonly Runtime _runtime;
        /// <summary>
        /// Each parameter arrives tagged with the library key it belongs to. The constructor lays
        /// the parameters out into six display groups, stores them in fields for the exchange
        /// methods, and links every parameter back to its group.
        /// </summary>
        public InterfacesPage(Runtime runtime,
            [AtLibraryKey("AT_INTERFACES_OPTO_PROTOCOL")] Parameter AT_INTERFACES_OPTO_PROTOCOL,
            [AtLibraryKey("AT_INTERFACES_COM1_PROTOCOL")] Parameter AT_INTERFACES_COM1_PROTOCOL,
            [AtLibraryKey("AT_INTERFACES_COM2_PROTOCOL")] Parameter AT_INTERFACES_COM2_PROTOCOL,
            [AtLibraryKey("AT_INTERFACES_OPTO_ACTIVE_COM_PORT")] Parameter AT_INTERFACES_OPTO_ACTIVE_COM_PORT,
            [AtLibraryKey("AT_INTERFACES_COM1_ACTIVE_COM_PORT")] Parameter AT_INTERFACES_COM1_ACTIVE_COM_PORT,
            [AtLibraryKey("AT_INTERFACES_COM2_ACTIVE_COM_PORT")] Parameter AT_INTERFACES_COM2_ACTIVE_COM_PORT,
            [AtLibraryKey("AT_INTERFACES_OPTO_DLMS_ADDRESS")] Parameter AT_INTERFACES_OPTO_DLMS_ADDRESS,
            [AtLibraryKey("AT_INTERFACES_COM1_DLMS_ADDRESS")] Parameter AT_INTERFACES_COM1_DLMS_ADDRESS,
            [AtLibraryKey("AT_INTERFACES_COM2_DLMS_ADDRESS")] Parameter AT_INTERFACES_COM2_DLMS_ADDRESS,
            [AtLibraryKey("AT_INTERFACES_OPTO_SPEED")] Parameter AT_INTERFACES_OPTO_SPEED,
            [AtLibraryKey("AT_INTERFACES_COM1_SPEED")] Parameter AT_INTERFACES_COM1_SPEED,
            [AtLibraryKey("AT_INTERFACES_COM2_SPEED")] Parameter AT_INTERFACES_COM2_SPEED,
            [AtLibraryKey("AT_INTERFACES_OPTO_HDLC_TIMEOUT")] Parameter AT_INTERFACES_OPTO_HDLC_TIMEOUT,
            [AtLibraryKey("AT_INTERFACES_COM1_HDLC_TIMEOUT")] Parameter AT_INTERFACES_COM1_HDLC_TIMEOUT,
            [AtLibraryKey("AT_INTERFACES_COM2_HDLC_TIMEOUT")] Parameter AT_INTERFACES_COM2_HDLC_TIMEOUT,
            [AtLibraryKey("AT_INTERFACES_OPTO_TCP_UDP_TIMEOUT")] Parameter AT_INTERFACES_OPTO_TCP_UDP_TIMEOUT,
            [AtLibraryKey("AT_INTERFACES_COM1_TCP_UDP_TIMEOUT")] Parameter AT_INTERFACES_COM1_TCP_UDP_TIMEOUT,
            [AtLibraryKey("AT_INTERFACES_COM2_TCP_UDP_TIMEOUT")] Parameter AT_INTERFACES_COM2_TCP_UDP_TIMEOUT,
            [AtLibraryKey("AT_DEVICE_READER_PASSWORD")] Parameter readerPasswordParameter,
            [AtLibraryKey("AT_DEVICE_CONFIGURATOR_PASSWORD")] Parameter configuratorPasswordParameter,
            [AtLibraryKey("AT_DEVICE_CONFIGURATOR_SECURITY_LEVEL")] Parameter configuratorSecurityLevelParameter,
            [AtLibraryKey("AT_DEVICE_CONFIGURATOR_HIGH_LEVEL_GMAC_SECURITY_POLICY")] Parameter highLevelGmacSecurityPolicy,
            [AtLibraryKey("AT_DEVICE_ENCRYPTION_KEY")] Parameter encriptionKeyParameter,
            [AtLibraryKey("AT_DEVICE_AUTHENTICATION_KEY")] Parameter authenticationKeyParameter,
            [AtLibraryKey("AT_DEVICE_MASTER_KEY")] Parameter masterKeyParameter)
        {
            
            // The page as a whole is marked non-editable, while each group below is marked
            // editable.
            Editable = false;

            // Groups are the three port groups (OPTO, COM1, COM2), each holding the same six
            // settings in the same order, followed by the reader, configurator and high-level GMAC
            // groups. The GMAC group lists the authentication key before the encryption key and
            // the master key, which is the same order in which PasswordsExchange processes them.
            Groups =
            [
                new Group
                {
                    Caption = Main.GetString("AT_INTERFACES_PAGE_OPTO"),
                    Visible = true,
                    Editable = true,
                    Parameters =
                    [
                        AT_INTERFACES_OPTO_PROTOCOL,
                        AT_INTERFACES_OPTO_ACTIVE_COM_PORT,
                        AT_INTERFACES_OPTO_DLMS_ADDRESS,
                        AT_INTERFACES_OPTO_SPEED,
                        AT_INTERFACES_OPTO_HDLC_TIMEOUT,
                        AT_INTERFACES_OPTO_TCP_UDP_TIMEOUT,
                    ]
                },

                new Group
                {
                    Caption = Main.GetString("AT_INTERFACES_PAGE_COM1"),
                    Visible = true,
                    Editable = true,
                    Parameters =
                    [
                        AT_INTERFACES_COM1_PROTOCOL,
                        AT_INTERFACES_COM1_ACTIVE_COM_PORT,
                        AT_INTERFACES_COM1_DLMS_ADDRESS,
                        AT_INTERFACES_COM1_SPEED,
                        AT_INTERFACES_COM1_HDLC_TIMEOUT,
                        AT_INTERFACES_COM1_TCP_UDP_TIMEOUT
                    ]
                },

                new Group
                {
                    Caption = Main.GetString("AT_INTERFACES_PAGE_COM2"),
                    Visible = true,
                    Editable = true,
                    Parameters =
                    [
                        AT_INTERFACES_COM2_PROTOCOL,
                        AT_INTERFACES_COM2_ACTIVE_COM_PORT,
                        AT_INTERFACES_COM2_DLMS_ADDRESS,
                        AT_INTERFACES_COM2_SPEED,
                        AT_INTERFACES_COM2_HDLC_TIMEOUT,
                        AT_INTERFACES_COM2_TCP_UDP_TIMEOUT
                    ]
                },
                new Group
                {
                    Caption = Main.GetString("AT_PASSWORDS_PAGE_GROUP_READER_PASSWORD"),
                    Editable = true,
                    Visible =true,
                    Parameters = [ readerPasswordParameter ]
                },
                new Group
                {
                    Caption = Main.GetString("AT_PASSWORDS_PAGE_GROUP_CONFIGURATOR"),
                    Editable = true,
                    Visible = true,
                    Parameters = [configuratorPasswordParameter, configuratorSecurityLevelParameter]
                },
                new Group
                {
                    Caption = Main.GetString("AT_PASSWORDS_PAGE_GROUP_HIGH_LEVEL_GMAC"),
                    Editable = true,
                    Visible = true,
                    Parameters = [highLevelGmacSecurityPolicy, authenticationKeyParameter, encriptionKeyParameter,  masterKeyParameter]
                }
            ];


            // Field assignment is separate from group construction. GetParameters and
            // PasswordsExchange read these fields, not the Groups collection.
            _AT_INTERFACES_OPTO_PROTOCOL = AT_INTERFACES_OPTO_PROTOCOL ;
            _AT_INTERFACES_COM1_PROTOCOL = AT_INTERFACES_COM1_PROTOCOL;
            _AT_INTERFACES_COM2_PROTOCOL = AT_INTERFACES_COM2_PROTOCOL;
            _AT_INTERFACES_OPTO_ACTIVE_COM_PORT = AT_INTERFACES_OPTO_ACTIVE_COM_PORT;
            _AT_INTERFACES_COM1_ACTIVE_COM_PORT = AT_INTERFACES_COM1_ACTIVE_COM_PORT;
            _AT_INTERFACES_COM2_ACTIVE_COM_PORT = AT_INTERFACES_COM2_ACTIVE_COM_PORT;
            _AT_INTERFACES_OPTO_DLMS_ADDRESS = AT_INTERFACES_OPTO_DLMS_ADDRESS;
            _AT_INTERFACES_COM1_DLMS_ADDRESS = AT_INTERFACES_COM1_DLMS_ADDRESS;
            _AT_INTERFACES_COM2_DLMS_ADDRESS = AT_INTERFACES_COM2_DLMS_ADDRESS;
            _AT_INTERFACES_OPTO_SPEED = AT_INTERFACES_OPTO_SPEED;
            _AT_INTERFACES_COM1_SPEED = AT_INTERFACES_COM1_SPEED;
            _AT_INTERFACES_COM2_SPEED = AT_INTERFACES_COM2_SPEED;
            _AT_INTERFACES_OPTO_HDLC_TIMEOUT = AT_INTERFACES_OPTO_HDLC_TIMEOUT;
            _AT_INTERFACES_COM1_HDLC_TIMEOUT = AT_INTERFACES_COM1_HDLC_TIMEOUT;
            _AT_INTERFACES_COM2_HDLC_TIMEOUT = AT_INTERFACES_COM2_HDLC_TIMEOUT;
            _AT_INTERFACES_OPTO_TCP_UDP_TIMEOUT = AT_INTERFACES_OPTO_TCP_UDP_TIMEOUT;
            _AT_INTERFACES_COM1_TCP_UDP_TIMEOUT = AT_INTERFACES_COM1_TCP_UDP_TIMEOUT;
            _AT_INTERFACES_COM2_TCP_UDP_TIMEOUT = AT_INTERFACES_COM2_TCP_UDP_TIMEOUT;
            _readerPasswordParameter = readerPasswordParameter;
            _configuratorPasswordParameter = configuratorPasswordParameter;
            _configuratorSecurityLevelParameter = configuratorSecurityLevelParameter;
            _highLevelGmacSecurityPolicy = highLevelGmacSecurityPolicy;
            _encriptionKeyParameter = encriptionKeyParameter;
            _authenticationKeyParameter = authenticationKeyParameter;
            _masterKeyParameter = masterKeyParameter;
            _runtime = runtime;
            // Every parameter gets a back-reference to the group that contains it, so each
            // parameter can reach its own group object.
            foreach (var g in Groups)
            {
                foreach (var p in g.Parameters)
                {
                    p.GroupObj = g;
                }
            }
        }


        /// <summary>
        /// Both steps share one context and one session, and run strictly in sequence. The bool
        /// returned by InterfaceExchange is not inspected, so a missing profile snapshot still lets
        /// the password step run. An exception thrown by the interface step propagates out of this
        /// method before the password step starts.
        /// </summary>
        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            await InterfaceExchange(context, cancellationToken);
            await PasswordsExchange(context, cancellationToken);
        }


        /// <summary>
        /// Returns true when there was nothing to do or when the per-port pass finished, and false
        /// when the device returned no active-profile snapshot. Exceptions from the session are
        /// rethrown after the affected parameters have been marked Failed.
        /// </summary>
        private async Task<bool> InterfaceExchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Each dictionary maps the fixed keys "protocol", "activeComPort", "address", "speed",
            // "hdlcTimeout" and "tcpTimeout" to that port's parameters.
            var controlsOpto = GetParameters("OPTO");
            var controlsCom1 = GetParameters("COM1");
            var controlsCom2 = GetParameters("COM2");
            
            // The non-short-circuit & evaluates all three checks. The method leaves early, before
            // any device access, only when no parameter on any port is in the Allow state.
            if(!controlsOpto.Any(a=>a.Value.State == ParStates.Allow) &
               !controlsCom1.Any(a=>a.Value.State == ParStates.Allow) &
               !controlsCom2.Any(a=>a.Value.State == ParStates.Allow)) return true;

            // This snapshot of every port's active communication profile is read once and then
            // shared by all three ports. Read uses it to fill activeComPort, and
            // WritePortAndActiveProfile uses it to check compatibility and to rebuild the profile
            // list that gets written back.
            PortActiveComProfileDTO portActiveComProfileFromDevice = null;
            try
            {
                // The state comes back as JSON text. A null result leaves the snapshot null, which
                // is handled below, while malformed JSON makes Deserialize throw into the catch
                // block.
                string portActiveComProfileFromDeviceStr =
                    await context.Session.ReadState("ST_ACTIVE_COM_PROFILE", cancellationToken);
                if (portActiveComProfileFromDeviceStr != null)
                {
                    portActiveComProfileFromDevice = JsonSerializer.Deserialize<PortActiveComProfileDTO>(portActiveComProfileFromDeviceStr);
                }
            }
            catch
            {
                // Only activeComPort parameters that were requested (Allow) are marked Failed, so
                // parameters that were not requested keep their previous ExecState.
                if (controlsOpto["activeComPort"].State == ParStates.Allow) controlsOpto["activeComPort"].ExecState = ParExecStates.Failed;
                if (controlsCom1["activeComPort"].State == ParStates.Allow) controlsCom1["activeComPort"].ExecState = ParExecStates.Failed;
                if (controlsCom2["activeComPort"].State == ParStates.Allow) controlsCom2["activeComPort"].ExecState = ParExecStates.Failed;
                throw;
            }

            // This is reached when ReadState returned null or when the JSON deserialized to null.
            // Without the snapshot no port can be read or written, so the method gives up here and
            // skips every port.
            if (portActiveComProfileFromDevice == null)
            {
                if (controlsOpto["activeComPort"].State == ParStates.Allow) controlsOpto["activeComPort"].ExecState = ParExecStates.Failed;
                if (controlsCom1["activeComPort"].State == ParStates.Allow) controlsCom1["activeComPort"].ExecState = ParExecStates.Failed;
                if (controlsCom2["activeComPort"].State == ParStates.Allow) controlsCom2["activeComPort"].ExecState = ParExecStates.Failed;
                return false;
            }

            // An empty array is interpreted below as "every port is present", so ports are
            // filtered only when the device actually reports a list.
            var availablePorts = await GetAvailablePorts(context, cancellationToken);
            
            switch (context.Action)
            {
                case Actions.Read:
                {
                    try
                    {
                        // Any() on the dictionary guards against an empty map, which GetParameters
                        // returns for unknown port names. The second check limits device traffic
                        // to ports where the user selected at least one setting.
                        if (controlsOpto.Any() &&
                            controlsOpto.Any(a => a.Value.State == ParStates.Allow))
                        {
                            // Example: if availablePorts is ["COM1"], OPTO and COM2 are logged as
                            // absent and only COM1 is read. If availablePorts is [], all three
                            // ports are read.
                            if (!availablePorts.Any() || availablePorts.Contains("OPTO"))
                            {
                                var res = await Read(context,
                                    "OPTO",
                                    controlsOpto, 
                                    portActiveComProfileFromDevice, 
                                    cancellationToken);    
                            }
                            else WriteInterfaceInfoLog(Resources.Log_ReadError, "OPTO", controlsOpto);
                        }

                        if (controlsCom1.Any() &&
                            controlsCom1.Any(a => a.Value.State == ParStates.Allow))
                        {
                            if (!availablePorts.Any() || availablePorts.Contains("COM1"))
                            {
                                var res = await Read(context,
                                    "COM1",
                                    controlsCom1,
                                    portActiveComProfileFromDevice,
                                    cancellationToken);    
                            }
                            else WriteInterfaceInfoLog(Resources.Log_ReadError, "COM1", controlsCom1);
                        }
                        
                        if (controlsCom2.Any() &&
                            controlsCom2.Any(a => a.Value.State == ParStates.Allow))
                        {
                            if (!availablePorts.Any() || availablePorts.Contains("COM2"))
                            {
                                var res = await Read(context,
                                    "COM2",
                                    controlsCom2,
                                    portActiveComProfileFromDevice,
                                    cancellationToken);    
                            }
                            else WriteInterfaceInfoLog(Resources.Log_ReadError, "COM2", controlsCom2);
                        }
                    }
                    catch (Exception e)
                    {
                        // A single try covers all three ports, so an exception on OPTO skips COM1
                        // and COM2. The error is logged and then rethrown, which also stops
                        // Exchange from running PasswordsExchange.
                        WriteLog_OperationRead(string.Empty, null, e);
                        throw;
                    }
                
                    break;
                }

                case Actions.Write:
                {
                    try
                    {
                        // The write path uses the same port filtering and the same availability
                        // rule as the read path, but calls Write and logs with the write-error
                        // template.
                        if (controlsOpto.Any() &&
                            controlsOpto.Any(a => a.Value.State == ParStates.Allow))
                        {
                            if (!availablePorts.Any() || availablePorts.Contains("OPTO"))
                            {
                                var res = await Write(context,
                                    "OPTO",
                                    controlsOpto,
                                    portActiveComProfileFromDevice,
                                    cancellationToken);    
                            }
                            else WriteInterfaceInfoLog(Resources.Log_WriteError, "OPTO", controlsOpto);
                        }

                        if (controlsCom1.Any() &&
                            controlsCom1.Any(a => a.Value.State == ParStates.Allow))
                        {
                            if (!availablePorts.Any() || availablePorts.Contains("COM1"))
                            {
                                var res = await Write(context,
                                    "COM1",
                                    controlsCom1,
                                    portActiveComProfileFromDevice,
                                    cancellationToken);  
                            }
                            else WriteInterfaceInfoLog(Resources.Log_WriteError, "COM1", controlsCom1);
                        }

                        if (controlsCom2.Any() &&
                            controlsCom2.Any(a => a.Value.State == ParStates.Allow))
                        {
                            if (!availablePorts.Any() || availablePorts.Contains("COM2"))
                            {
                                var res = await Write(context,
                                    "COM2",
                                    controlsCom2,
                                    portActiveComProfileFromDevice,
                                    cancellationToken);    
                            }
                            else WriteInterfaceInfoLog(Resources.Log_WriteError, "COM2", controlsCom2);
                        }
                    }
                    catch (Exception e)
                    {
                        // As with reading, one failure stops the remaining ports and is rethrown
                        // after being logged.
                        WriteLog_OperationWrite(string.Empty, null, e);
                        throw;
                    }
                    
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Each block runs only if its parameter is in the Allow state, and the blocks run in a
        /// fixed order: reader password, configurator password, security level, GMAC policy, then
        /// the authentication, encryption and master keys. A successful security-level write calls
        /// CloseSoft on the session before the GMAC and key steps run.
        /// </summary>
        private async Task PasswordsExchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (_readerPasswordParameter.State == ParStates.Allow)
            {
                // Cancellation is checked before each device step, so a cancelled request stops
                // before the next read or write instead of in the middle of one.
                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    switch (context.Action)
                    {
                        case Actions.Read:
                            // The read value is stored as-is, including null, and the parameter is
                            // marked Complated whenever ReadState returns without throwing.
                            string pass = await context.Session.ReadState("ST_ACCESS_PASSWORD_LEVEL_READER", cancellationToken);
                            _readerPasswordParameter.Values[0].Value = pass;
                            _readerPasswordParameter.ExecState = ParExecStates.Complated;
                            break;
                            
                        case Actions.Write:
                            var pwd = _readerPasswordParameter.Values[0].Value as string;
                            // The reader password must be exactly 8 non-blank characters. For
                            // example, "12345678" is written, while "1234567" or eight spaces are
                            // rejected with a logged error and nothing is sent. ExecState is not
                            // changed on rejection.
                            if (string.IsNullOrWhiteSpace(pwd) || pwd.Length != 8)
                            {
                                _runtime.LogError(Main.GetString(Resources.ERROR_MSG_PWD_READER));
                            }
                            else
                            {
                                var res = await context.Session.WriteState("ST_ACCESS_PASSWORD_LEVEL_READER", pwd, cancellationToken);
                                
                                if (res)
                                    _readerPasswordParameter.ExecState =  ParExecStates.Complated;
                                else
                                {
                                    _readerPasswordParameter.ExecState = ParExecStates.Failed;
                                }
                            }
                            break;
                    }
                }
                catch
                {
                    _readerPasswordParameter.ExecState = ParExecStates.Failed;
                    throw;
                }
            }

            // The configurator password is never read back from the device. In Read mode this
            // block does nothing.
            if (_configuratorPasswordParameter.State == ParStates.Allow)
            {
                //Записываем только
                if (context.Action == Actions.Write)
                {
                    var pwd = _configuratorPasswordParameter.Values[0].Value as string;
                    // The configurator password must be exactly 16 characters and not blank,
                    // otherwise the write is skipped with a logged error.
                    if (string.IsNullOrWhiteSpace(pwd) || pwd.Length != 16)
                    {
                        _runtime.LogError(Main.GetString(Resources.ERROR_MSG_PWD_CONFIGURATOR));
                    }
                    else
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        try
                        {
                            var res = await context.Session.WriteState(
                                "ST_ACCESS_PASSWORD_LEVEL_CONFIGURATOR", 
                                pwd, cancellationToken);
                            _configuratorPasswordParameter.ExecState =  res ? ParExecStates.Complated : ParExecStates.Failed;
                        }
                        catch
                        {
                            _configuratorPasswordParameter.ExecState = ParExecStates.Failed;
                            throw;
                        }
                    }
                }
            }

            //Уровень прав
            if (_configuratorSecurityLevelParameter.State == ParStates.Allow)
            {
                cancellationToken.ThrowIfCancellationRequested();
                switch (context.Action)
                {
                    case Actions.Read:
                        try
                        {
                            string sl = await context.Session.ReadState("ST_CONFIGURATOR_SECURITY_LEVEL", cancellationToken);
                            // The device reports the level as enum text. On success the parameter
                            // stores the level as its integer value, and text that does not parse
                            // marks the parameter Failed.
                            if (Enum.TryParse<ConfiguratorSecureLevelDTO>(sl, out var result))
                            {
                                _configuratorSecurityLevelParameter.Values[0].Value = (int)result;
                                _configuratorSecurityLevelParameter.ExecState = ParExecStates.Complated;
                            }
                            else _configuratorSecurityLevelParameter.ExecState = ParExecStates.Failed;
                        }
                        catch
                        {
                            _configuratorSecurityLevelParameter.ExecState = ParExecStates.Failed;
                            throw;
                        }

                        break;

                    case Actions.Write:
                        try
                        {
                            // The stored value must be a defined ConfiguratorSecureLevelDTO before
                            // the cast. A null or undefined value skips the write silently. The
                            // enum's name text, not its number, is what gets written.
                            var sl = _configuratorSecurityLevelParameter.Values[0].Value;
                            if (sl != null &&
                                Enum.IsDefined(typeof(ConfiguratorSecureLevelDTO), sl))
                            {
                                var write = (ConfiguratorSecureLevelDTO)sl;
                                var res = await context.Session.WriteState(
                                    "ST_CONFIGURATOR_SECURITY_LEVEL",
                                    write.ToString(), 
                                    cancellationToken);
                                _configuratorSecurityLevelParameter.ExecState =  res ? ParExecStates.Complated : ParExecStates.Failed;
                                // After a successful level change the user is told to authenticate
                                // again and the session is soft-closed. Every later step in this
                                // method runs after that close.
                                if (res)
                                {
                                    _runtime.LogError(string.Format(Resources.Log_NeedToAuthAgain, this._highLevelGmacSecurityPolicy.Caption));
                                    //close read out
                                    await context.Session.CloseSoft(cancellationToken);
                                }
                            }
                        }
                        catch
                        {
                            _configuratorSecurityLevelParameter.ExecState = ParExecStates.Failed;
                            throw;
                        }
                        break;
                }
            }

            if (_highLevelGmacSecurityPolicy.State == ParStates.Allow)
            {
                cancellationToken.ThrowIfCancellationRequested();

                switch (context.Action)
                {
                    case Actions.Read:
                        try
                        {
                            // GMAC policy reading mirrors the security-level read: enum text is
                            // parsed and stored as an int, and anything unparsable marks the
                            // parameter Failed.
                            string sl = await context.Session.ReadState("ST_HIGH_GMAC_LEVEL_SECURITY_POLICY", cancellationToken);
                            if (Enum.TryParse<HighGmacLevelSecurePolicyDTO>(sl, out var result))
                            {
                                _highLevelGmacSecurityPolicy.Values[0].Value = (int)result;
                                _highLevelGmacSecurityPolicy.ExecState = ParExecStates.Complated;
                            }
                            else _highLevelGmacSecurityPolicy.ExecState = ParExecStates.Failed;
                        }
                        catch
                        {
                            _highLevelGmacSecurityPolicy.ExecState = ParExecStates.Failed;
                            throw;
                        }

                        break;

                    case Actions.Write:

                        try
                        {
                            //прочитаем текущий ConfiguratorSecurityLevel
                            string configuratorSecurityLevel = await context.Session.ReadState("ST_CONFIGURATOR_SECURITY_LEVEL",
                                cancellationToken);

                            // If the level text does not parse, neither the level check nor the
                            // policy write runs, and the policy parameter's ExecState is left
                            // unchanged.
                            if (Enum.TryParse<ConfiguratorSecureLevelDTO>(configuratorSecurityLevel, out var result))
                            {
                                //запись разрешена только для TRUST.INT.SECRET_SHARING 
                                if ((int)result < 1)
                                {
                                    // Level 0 rejects the write. The return exits
                                    // PasswordsExchange entirely, so the authentication,
                                    // encryption and master key steps below are not processed in
                                    // this call.
                                    _runtime.LogError(string.Format(Resources.Log_OperationNotAvailableAtAuthLevel, 
                                        this._highLevelGmacSecurityPolicy.Caption));
                                    _highLevelGmacSecurityPolicy.ExecState =  ParExecStates.Failed;
                                    return;
                                }

                                // The same defined-enum check as for the security level applies
                                // here: null or undefined values are skipped without writing.
                                var highLevelGmacSecurePolicy = _highLevelGmacSecurityPolicy.Values[0].Value;
                                if (highLevelGmacSecurePolicy != null &&
                                    Enum.IsDefined(typeof(HighGmacLevelSecurePolicyDTO), highLevelGmacSecurePolicy))
                                {
                                    var write = (HighGmacLevelSecurePolicyDTO)highLevelGmacSecurePolicy;
                                    var res = await context.Session.WriteState("ST_HIGH_GMAC_LEVEL_SECURITY_POLICY", 
                                        write.ToString(), cancellationToken);
                                    _highLevelGmacSecurityPolicy.ExecState =  res ? ParExecStates.Complated : ParExecStates.Failed;
                                    // A successful policy change also requires re-authentication,
                                    // so the session is soft-closed before the key steps run.
                                    if (res)
                                    {
                                        _runtime.LogError(string.Format(Resources.Log_NeedToAuthAgain, this._highLevelGmacSecurityPolicy.Caption));
                                        //close read out
                                        await context.Session.CloseSoft(cancellationToken);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            _highLevelGmacSecurityPolicy.ExecState = ParExecStates.Failed;
                            throw;
                        }

                        break;
                }
            }


            // Keys only acts in Write mode and re-reads the security level itself. The three key
            // types share one routine that differs only in the name fragment used for the state
            // and for the error message key.
            if (_authenticationKeyParameter.State == ParStates.Allow)
            {
                await Keys("AUTHENTICATION", _authenticationKeyParameter, context, cancellationToken);
            }

            if (_encriptionKeyParameter.State == ParStates.Allow)
            {
                await Keys("ENCRYPTION", _encriptionKeyParameter, context, cancellationToken);
            }

            if (_masterKeyParameter.State == ParStates.Allow)
            {
                await Keys("MASTER", _masterKeyParameter, context, cancellationToken);
            }
        }

        /// <summary>
        /// Returns the port names the device reports. If Invoke returns no task, the result stays
        /// an empty array, which InterfaceExchange treats as "all ports present".
        /// </summary>
        private async Task<string[]> GetAvailablePorts(PageExchangeContext context,CancellationToken cancellationToken)
        {
            string[] availablePorts = new string[0];

            try
            {
                var task = context.Session.Invoke<Task<string[]>>("FUNC_GET_AVAILABLE_PORTS", default(CancellationToken));
                if (task != null)
                {
                    availablePorts = await task;
                }
            }
            catch
            {
                throw;
            }
            
            return availablePorts;
        }
        
        /// <summary>
        /// Defines which protocol/profile pairs are accepted: kIec1107eSeries only with
        /// eMeterToMeter, and kSPODES_3_0_1 with eMeterToMeter or eMeterToHes. Any null argument or
        /// any other protocol gives false. For example, (kSPODES_3_0_1, eMeterToHes) is true, while
        /// (kIec1107eSeries, eMeterToHes) is false.
        /// </summary>
        private bool CheckProtocolProfile(IecLocalPortProtocol? protocol, ActiveComProfile? profile)
        {
            return protocol == IecLocalPortProtocol.kIec1107eSeries && profile == ActiveComProfile.eMeterToMeter ||
                   protocol == IecLocalPortProtocol.kSPODES_3_0_1 && (profile == ActiveComProfile.eMeterToMeter || profile == ActiveComProfile.eMeterToHes);                   
        }
        
        /// <summary>
        /// Fills one port's parameters from the device. The protocol and active profile are
        /// processed whenever the port was selected at all, and the other four settings only when
        /// their own parameter is in the Allow state. Session exceptions mark the current parameter
        /// Failed and are rethrown, which abandons the remaining settings of this port. Parse
        /// failures mark only that parameter Failed and move on to the next setting. Always returns
        /// true if it does not throw.
        /// </summary>
        private async Task<bool> Read(PageExchangeContext context, string port, 
            Dictionary<string, Parameter> controls,
            PortActiveComProfileDTO portActiveComProfileFromDevice,
            CancellationToken cancellationToken)
        {
            var controlParameter = controls["protocol"];
            // State names follow the pattern "ST_PORT_<port>_<SETTING>", for example
            // "ST_PORT_COM1_PROTOCOL".
            var stateName = "ST_PORT_" + port + "_PROTOCOL";
            string res = null;
            try
            {
                res = await context.Session.ReadState(stateName, cancellationToken);
            }
            catch
            {
                controlParameter.ExecState = ParExecStates.Failed;
                throw;
            }
            
            // Enum.TryParse returns false for null, so a missing state value ends up as Failed
            // rather than as a default protocol.
            if (Enum.TryParse<IecLocalPortProtocol>(res, out var p))
            {
                controlParameter.Values[0].Value = (int)p;
                controlParameter.ExecState = ParExecStates.Complated;
            }
            else
            {
                controlParameter.ExecState = ParExecStates.Failed;
            }
            
            
            
            // The profile is taken from the shared snapshot, not from a separate read. The port
            // name is parsed case-insensitively into Port, and the parameter is marked Failed if
            // no Port name matches or if the snapshot has no entry for that port.
            controlParameter = controls["activeComPort"];
            if (Enum.TryParse<Port>(port, true, out var p1) && 
                portActiveComProfileFromDevice.PortActiveComProfile.Any(a => a.Port == p1))
            {
                controlParameter.Values[0].Value = (int)portActiveComProfileFromDevice.PortActiveComProfile.First(a => a.Port == p1).ActiveComProfile;
                controlParameter.ExecState = ParExecStates.Complated;
            }
            else
            {
                controlParameter.ExecState = ParExecStates.Failed;
            }
            
            
            
            controlParameter = controls["address"];
            if (controlParameter.State == ParStates.Allow)
            {
                stateName = "ST_PORT_" + port + "_ADDRESS";
                try
                {
                    res = await context.Session.ReadState(stateName, cancellationToken);
                }
                catch
                {
                    controlParameter.ExecState = ParExecStates.Failed;
                    throw;
                }
            
                // ushort.TryParse limits addresses to 0–65535. For example, "70000" or "" marks
                // the parameter Failed.
                if (ushort.TryParse(res, out var address))
                {
                    controlParameter.Values[0].Value = address;
                    controlParameter.ExecState = ParExecStates.Complated;
                }
                else
                {
                    controlParameter.ExecState = ParExecStates.Failed;
                }
            }

            controlParameter = controls["speed"];
            if (controlParameter.State == ParStates.Allow)
            {
                stateName = "ST_PORT_" + port + "_COMM_SPEED";

                try
                {
                    res = await context.Session.ReadState(stateName, cancellationToken);
                }
                catch
                {
                    controlParameter.ExecState = ParExecStates.Failed;
                    throw;
                }

                // The speed is stored as the integer value of the parsed CommSpeed, matching the
                // defined-enum check that Write applies before sending it back.
                if (Enum.TryParse<CommSpeed>(res, out var speed))
                {
                    controlParameter.Values[0].Value = (int)speed;
                    controlParameter.ExecState = ParExecStates.Complated;
                }
                else
                {
                    controlParameter.ExecState = ParExecStates.Failed;
                }
            }
            
            
            controlParameter = controls["hdlcTimeout"];
            if (controlParameter.State == ParStates.Allow)
            {
                stateName = "ST_PORT_" + port + "_HDLC_INACTIVITY_TIMEOUT";

                try
                {
                    res = await context.Session.ReadState(stateName, cancellationToken);
                }
                catch
                {
                    controlParameter.ExecState = ParExecStates.Failed;
                    throw;
                }

                // The HDLC inactivity timeout uses the same ushort range and the same failure
                // handling as the address.
                if (ushort.TryParse(res, out var hdlcTimeout))
                {
                    controlParameter.Values[0].Value = hdlcTimeout;
                    controlParameter.ExecState = ParExecStates.Complated;
                }
                else
                {
                    controlParameter.ExecState = ParExecStates.Failed;
                }
            }

            controlParameter = controls["tcpTimeout"];
            if (controlParameter.State == ParStates.Allow)
            {
                stateName = "ST_PORT_" + port + "_TCP_UDP_INACTIVITY_TIMEOUT";

                try
                {
                    res = await context.Session.ReadState(stateName, cancellationToken);
                }
                catch
                {
                    controlParameter.ExecState = ParExecStates.Failed;
                    throw;
                }

                // The TCP/UDP inactivity timeout uses the same ushort parsing and the same Failed
                // handling.
                if (ushort.TryParse(res, out var tcpTimeout))
                {
                    controlParameter.Values[0].Value = tcpTimeout;
                    controlParameter.ExecState = ParExecStates.Complated;
                }
                else
                {
                    controlParameter.ExecState = ParExecStates.Failed;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes one port: first the protocol and active profile as a coordinated pair, then the
        /// address, speed and timeouts independently. Values that are null, unparsable or undefined
        /// are skipped without touching ExecState. Session exceptions mark the parameter Failed and
        /// are rethrown, which stops the remaining settings. Always returns true if it does not
        /// throw.
        /// </summary>
        private async Task<bool> Write(PageExchangeContext context, string port,
            Dictionary<string, Parameter> controls,
            PortActiveComProfileDTO portActiveComProfileFromDevice,
            CancellationToken cancellationToken)
        {
            // The protocol/profile pairing step runs before the other settings. It can return
            // early without throwing, and the remaining settings are still written afterwards.
            await WritePortAndActiveProfile(context, port, controls,
                portActiveComProfileFromDevice, 
                cancellationToken);
             

            var controlParameter = controls["address"];
            // The address is never written for the OPTO port, even when its parameter is in the
            // Allow state.
            if (controlParameter.State == ParStates.Allow && port != "OPTO")
            {
                var val = controlParameter.Values[0].Value;
                // The value is converted through ToString, so both a boxed number and numeric text
                // are accepted as long as they fit in a ushort.
                if (val != null && ushort.TryParse(val.ToString(), out var address))
                {
                    //запись адреса в стэк
                    try
                    {
                        var res = await context.Session.WriteState(
                            "ST_PORT_" + port + "_ADDRESS", 
                            address.ToString(), cancellationToken);
                        if (res) controlParameter.ExecState = ParExecStates.Complated;
                        else
                        {
                            controlParameter.ExecState = ParExecStates.Failed;
                        }
                    }
                    catch
                    {
                        controlParameter.ExecState = ParExecStates.Failed;
                        throw;
                    }
                }
            }
            
            
            controlParameter = controls["speed"];
            if (controlParameter.State == ParStates.Allow)
            {
                var val = controlParameter.Values[0].Value;
                // Only defined CommSpeed values are written, and they are sent as the enum name
                // text, the same form that Read parses back.
                if (val != null && Enum.IsDefined(typeof(CommSpeed), val))
                {
                    var speed = (CommSpeed)val;
                    //запись в стэк
                    try
                    {
                        var res = await context.Session.WriteState(
                            "ST_PORT_" + port + "_COMM_SPEED",
                            speed.ToString(), cancellationToken);
                        if (res) controlParameter.ExecState = ParExecStates.Complated;
                        else
                        {
                            controlParameter.ExecState = ParExecStates.Failed;
                        }
                    }
                    catch
                    {
                        controlParameter.ExecState = ParExecStates.Failed;
                        throw;
                    }
                }
            }

            controlParameter = controls["hdlcTimeout"];
            if (controlParameter.State == ParStates.Allow)
            {
                var val = controlParameter.Values[0].Value;
                // Timeouts are round-tripped through ushort parsing, so the device always receives
                // canonical decimal text. For example, the value 300 is sent as "300".
                if (val != null && ushort.TryParse(val.ToString(), out var hdlcTimeout))
                {
                    try
                    {
                        var res = await context.Session.WriteState(
                            "ST_PORT_" + port + "_HDLC_INACTIVITY_TIMEOUT", 
                            hdlcTimeout.ToString(), cancellationToken);
                        if (res) controlParameter.ExecState = ParExecStates.Complated;
                        else
                        {
                            controlParameter.ExecState = ParExecStates.Failed;
                        }
                    }
                    catch
                    {
                        controlParameter.ExecState = ParExecStates.Failed;
                        throw;
                    }
                }
            }

            controlParameter = controls["tcpTimeout"];
            if (controlParameter.State == ParStates.Allow)
            {
                var val = controlParameter.Values[0].Value;
                if (val != null && ushort.TryParse(val.ToString(), out var tcpTimeout))
                {
                    try
                    {
                        var res = await context.Session.WriteState(
                            "ST_PORT_" + port + "_TCP_UDP_INACTIVITY_TIMEOUT",
                            tcpTimeout.ToString(), 
                            cancellationToken);
                        if (res) controlParameter.ExecState = ParExecStates.Complated;
                        else
                        {
                            controlParameter.ExecState = ParExecStates.Failed;
                        }
                    }
                    catch
                    {
                        controlParameter.ExecState = ParExecStates.Failed;
                        throw;
                    }
                }
            }

            return true;
        }
        
        /// <summary>
        /// Writes a port's protocol and/or active profile so that the device never holds a pair
        /// that CheckProtocolProfile rejects, choosing the write order from what the device
        /// currently has. Example: the user selects kIec1107eSeries with eMeterToMeter while the
        /// device holds kSPODES_3_0_1 with eMeterToHes. The protocol check against the device
        /// profile fails, but the device protocol (SPODES) is compatible with the selected profile,
        /// so the profile is written first and the protocol second.
        /// </summary>
        private async Task WritePortAndActiveProfile(PageExchangeContext context, string port,
             Dictionary<string, Parameter> controls,
            PortActiveComProfileDTO portActiveComProfileFromDevice,
            CancellationToken cancellationToken)
        {
            var parameterProtocol = controls["protocol"];
            var parameterActiveProfile = controls["activeComPort"];

            // Returns without any device access when neither the protocol nor the profile was
            // requested.
            if (parameterProtocol.State != ParStates.Allow && 
                parameterActiveProfile.State != ParStates.Allow) return;

            var stateProtocol = "ST_PORT_" + port + "_PROTOCOL";
            var selectedProtocol = default(IecLocalPortProtocol?);
            var selectedActiveComProfile = default(ActiveComProfile?);

            PortActiveComProfile currentPortActiveComProfileFromDevice;
            
            // The port's current profile comes from the snapshot read at the start of
            // InterfaceExchange. Without a matching entry nothing can be checked, so the method
            // returns without writing and without changing any ExecState.
            if (Enum.TryParse<Port>(port, true, out var p) && 
                portActiveComProfileFromDevice.PortActiveComProfile.Any(a => a.Port == p))
                currentPortActiveComProfileFromDevice = 
                    portActiveComProfileFromDevice.PortActiveComProfile.First(a => a.Port == p);
            else return;
            
            // Invalid or null selections become null here. The later null checks use this to stop
            // without writing.
            var val = parameterProtocol.Values[0].Value;
            if (val != null && Enum.IsDefined(typeof(IecLocalPortProtocol), val))
                selectedProtocol = (IecLocalPortProtocol)val;

            val = parameterActiveProfile.Values[0].Value;
            if ( val != null && Enum.IsDefined(typeof(ActiveComProfile), val))
                selectedActiveComProfile = (ActiveComProfile)val;

            IecLocalPortProtocol? currentProtocolFromDevice = null;

            // The device's current protocol is read only when the profile is to be written. When
            // only the protocol is requested, currentProtocolFromDevice stays null.
            if (parameterActiveProfile.State == ParStates.Allow)
            {
                string pDev;
                
                try
                {
                    pDev = await context.Session.ReadState(stateProtocol, cancellationToken);
                }
                catch
                {
                    parameterActiveProfile.ExecState = ParExecStates.Failed;
                    throw;
                }
                
                if (Enum.TryParse(pDev, out IecLocalPortProtocol protocol))
                {
                    currentProtocolFromDevice = protocol;
                }
                else
                {
                    parameterActiveProfile.ExecState = ParExecStates.Failed;
                    return;
                }
            }

            // When both settings are requested, the selected pair must itself be valid before
            // anything is written. Otherwise both parameters are marked Failed and nothing is
            // sent.
            if (parameterProtocol.State == ParStates.Allow && parameterActiveProfile.State == ParStates.Allow)
            {
                if (!CheckProtocolProfile(selectedProtocol, selectedActiveComProfile))
                {
                    parameterProtocol.ExecState = ParExecStates.Failed;
                    parameterActiveProfile.ExecState = ParExecStates.Failed;
                    _runtime.LogError(Main.GetString(Resources.Log_ProfileForProtocol));
                    return;
                }
            }

            bool needToWrite = true;
            if (parameterProtocol.State == ParStates.Allow)
            {
                if (selectedProtocol == null) return;
                
                // If the new protocol works with the profile the device already has, the protocol
                // can be written on its own.
                if (CheckProtocolProfile(selectedProtocol, currentPortActiveComProfileFromDevice.ActiveComProfile))
                {
                    await WriteProtocol(context, parameterProtocol, stateProtocol, selectedProtocol.Value.ToString(), cancellationToken);
                    needToWrite = true;
                }
                else
                {
                    if(parameterActiveProfile.State == ParStates.Allow)
                    {
                        if (selectedActiveComProfile == null) return;
                        // The new protocol does not fit the current device profile, so the profile
                        // is changed first, which is valid with the device's current protocol, and
                        // then the protocol. needToWrite is set to false because the profile has
                        // already been written.
                        if (currentProtocolFromDevice != null && CheckProtocolProfile(currentProtocolFromDevice, selectedActiveComProfile))
                        {
                            await WriteActiveProfile(context, parameterActiveProfile, "ST_ACTIVE_COM_PROFILE", 
                                selectedActiveComProfile.Value, 
                                currentPortActiveComProfileFromDevice, 
                                portActiveComProfileFromDevice, cancellationToken);
                            await WriteProtocol(context, parameterProtocol, stateProtocol, selectedProtocol.Value.ToString(), cancellationToken);
                            needToWrite = false;
                        }
                    }
                    else
                    {
                        // With only the protocol requested and an incompatible device profile, no
                        // order can work, so the conflict is logged with both values and the
                        // protocol is marked Failed.
                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_ProfileAndProtocol),
                            selectedProtocol.Value.ToString(), currentPortActiveComProfileFromDevice.ActiveComProfile.ToString()));
                        parameterProtocol.ExecState = ParExecStates.Failed;
                    }
                }
                
            }
            
            // This step handles the profile when it was not already written together with the
            // protocol above.
            if (parameterActiveProfile.State == ParStates.Allow & needToWrite)
            {
                if (selectedActiveComProfile == null) return;
                // currentProtocolFromDevice is non-null here, because a failed parse returned
                // earlier. The profile alone is written when it fits the protocol the device
                // already has.
                if (CheckProtocolProfile(currentProtocolFromDevice, selectedActiveComProfile))
                {
                    await WriteActiveProfile(context, parameterActiveProfile, "ST_ACTIVE_COM_PROFILE", 
                            selectedActiveComProfile.Value, 
                            currentPortActiveComProfileFromDevice, portActiveComProfileFromDevice, cancellationToken);
                }
                else
                {
                    //попробуем записать и протокол и профиль
                    if(parameterProtocol.State == ParStates.Allow)
                    {
                        if (selectedProtocol == null) return;
                        // The protocol is written first so that the device's protocol matches the
                        // new profile before the profile changes.
                        if (CheckProtocolProfile(selectedProtocol, currentPortActiveComProfileFromDevice.ActiveComProfile))
                        {
                            await WriteProtocol(context, parameterProtocol, stateProtocol, selectedProtocol.Value.ToString(), cancellationToken);
                            await WriteActiveProfile(context, parameterActiveProfile, "ST_ACTIVE_COM_PROFILE", 
                                selectedActiveComProfile.Value, 
                                currentPortActiveComProfileFromDevice, portActiveComProfileFromDevice, cancellationToken);
                        }
                    }
                    else
                    {
                        // Without a protocol change the requested profile cannot fit the device's
                        // protocol, so the conflict is logged and the profile is marked Failed.
                        _runtime.LogError(string.Format(Main.GetString(Resources.Log_ProfileAndProtocol),
                            selectedActiveComProfile.ToString(), currentProtocolFromDevice.ToString()));
                        parameterActiveProfile.ExecState = ParExecStates.Failed;
                    }
                }
            }

        }

        /// <summary>
        /// Sends one protocol value and mirrors the session result in the parameter's ExecState.
        /// Exceptions mark the parameter Failed and are rethrown. The returned bool is the raw
        /// result of WriteState.
        /// </summary>
        private async Task<bool> WriteProtocol(PageExchangeContext context, Parameter parameterProtocol,  string state, string needToWriteProtocol,
            CancellationToken ct = default)
        {
            try
            {
                var res = await context.Session.WriteState(state, needToWriteProtocol, ct);
                if (!res)
                {
                    parameterProtocol.ExecState = ParExecStates.Failed;
                }
                else
                {
                    parameterProtocol.ExecState = ParExecStates.Complated;
                }

                return res;
            }
            catch
            {
                parameterProtocol.ExecState = ParExecStates.Failed;
                throw;
            }
        }
        
        /// <summary>
        /// Writes a full profile list built from the snapshot in which only this port's entry
        /// carries the new profile. The state holds every port's profile in one JSON value, so the
        /// entire list has to be sent.
        /// </summary>
        private async Task<bool> WriteActiveProfile(PageExchangeContext context, Parameter parameterActiveProfile, string state, 
            ActiveComProfile needToWriteComProfile, 
            PortActiveComProfile currentPortActiveComProfileFromDevice,
            PortActiveComProfileDTO portActiveComProfileFromDevice,
            CancellationToken ct = default)
        {
            try
            {
                var write = new List<PortActiveComProfile>();
                // New PortActiveComProfile items are created rather than edited, and the snapshot
                // object is not changed by this method. Example: for COM1 with a snapshot of
                // [OPTO:A, COM1:B, COM2:C] and a new profile X, the list sent is [OPTO:A, COM1:X,
                // COM2:C].
                foreach (var i in portActiveComProfileFromDevice.PortActiveComProfile)
                {
                    var newItem = new PortActiveComProfile(i.Port, 
                        i.Port == currentPortActiveComProfileFromDevice.Port ? needToWriteComProfile : i.ActiveComProfile);
                    write.Add(newItem);
                }
                var res = await context.Session.WriteState(state, JsonSerializer.Serialize(new PortActiveComProfileDTO(write)), ct);
                if (!res)
                {
                    parameterActiveProfile.ExecState = ParExecStates.Failed;
                }
                else
                {
                    parameterActiveProfile.ExecState = ParExecStates.Complated;
                }

                return res;
            }
            catch
            {
                parameterActiveProfile.ExecState = ParExecStates.Failed;
                throw;
            }
        }


        /// <summary>
        /// Builds a fresh dictionary on every call, keyed by the fixed setting names. Any port name
        /// other than "OPTO", "COM1" or "COM2" gives an empty dictionary, which the Any() checks in
        /// InterfaceExchange skip. Indexing that empty dictionary by key would throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, Parameter> GetParameters(string port)
        {
            switch (port)
            {
                case "OPTO":
                    return new Dictionary<string, Parameter>()
                    {
                        { "protocol", _AT_INTERFACES_OPTO_PROTOCOL },
                        { "activeComPort", _AT_INTERFACES_OPTO_ACTIVE_COM_PORT },
                        { "address", _AT_INTERFACES_OPTO_DLMS_ADDRESS },
                        { "speed", _AT_INTERFACES_OPTO_SPEED },
                        { "hdlcTimeout", _AT_INTERFACES_OPTO_HDLC_TIMEOUT },
                        { "tcpTimeout", _AT_INTERFACES_OPTO_TCP_UDP_TIMEOUT }
                    };
                case "COM1":
                    return new Dictionary<string, Parameter>()
                    {
                        { "protocol", _AT_INTERFACES_COM1_PROTOCOL },
                        { "activeComPort", _AT_INTERFACES_COM1_ACTIVE_COM_PORT },
                        { "address", _AT_INTERFACES_COM1_DLMS_ADDRESS },
                        { "speed", _AT_INTERFACES_COM1_SPEED },
                        { "hdlcTimeout", _AT_INTERFACES_COM1_HDLC_TIMEOUT },
                        { "tcpTimeout", _AT_INTERFACES_COM1_TCP_UDP_TIMEOUT }
                    };
                case "COM2":
                    return new Dictionary<string, Parameter>()
                    {
                        { "protocol", _AT_INTERFACES_COM2_PROTOCOL },
                        { "activeComPort", _AT_INTERFACES_COM2_ACTIVE_COM_PORT },
                        { "address", _AT_INTERFACES_COM2_DLMS_ADDRESS },
                        { "speed", _AT_INTERFACES_COM2_SPEED },
                        { "hdlcTimeout", _AT_INTERFACES_COM2_HDLC_TIMEOUT },
                        { "tcpTimeout", _AT_INTERFACES_COM2_TCP_UDP_TIMEOUT }
                    };
                default: return new Dictionary<string, Parameter>();
            }
        }
        
        /// <summary>
        /// Builds a nested message: the operation template (read or write error) is filled with the
        /// localized interfaces node name and with the localized "interface absent" text formatted
        /// with the port name.
        /// </summary>
        private void WriteInterfaceInfoLog(string operation, string interfaceType, Dictionary<string, Parameter> interfaceParameters)
        {
            _runtime.LogError(string.Format(Main.GetString(operation),
                Main.GetString(Resources.AT_LIB_NODE_INTERFACES), 
                string.Format(Main.GetString(Resources.Log_InterfaceAbsent),
                    interfaceType)));
        }

        /// <summary>
        /// Writes one key in Write mode only; in Read mode it returns at once. For keyType
        /// "MASTER", the state written is "ST_MASTER_KEY" and the error text key is
        /// "ERROR_MSG_MASTER_KEY". Level 0 is rejected with Failed, the same rule as the GMAC
        /// policy write.
        /// </summary>
        private async Task Keys(string keyType, Parameter keyParameter, PageExchangeContext context, CancellationToken cancellationToken)
        {
            if (context.Action != Actions.Write) return;
            //рассчитаем текущий уровень доступа
            string securedLevel = await context.Session.ReadState("ST_CONFIGURATOR_SECURITY_LEVEL", cancellationToken);
            if (Enum.TryParse<ConfiguratorSecureLevelDTO>(securedLevel, out var result))
            {
                //запись разрешена только для TRUST.INT.SECRET_SHARING 
                if ((int)result < 1)
                {
                    _runtime.LogError(string.Format(Resources.Log_OperationNotAvailableAtAuthLevel, keyParameter.Caption));
                    keyParameter.ExecState =  ParExecStates.Failed;
                    return;
                }
            }
            var pwd = keyParameter.Values[0].Value as string;
            // Keys must be exactly 16 non-blank characters. Anything else is logged through the
            // write-error template, nothing is sent, and ExecState is not changed.
            if (string.IsNullOrWhiteSpace(pwd) || pwd.Length != 16)
            {
                WriteLog_OperationWrite(keyParameter.Caption, Main.GetString("ERROR_MSG_" + keyType + "_KEY"));
            }
            else
            {
                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    var res = await context.Session.WriteState("ST_" + keyType + "_KEY", 
                        pwd, cancellationToken);
                    keyParameter.ExecState =  res ? ParExecStates.Complated : ParExecStates.Failed;
                }
                catch
                {
                    keyParameter.ExecState = ParExecStates.Failed;
                    throw;
                }
            }
        }

        /// <summary>
        /// Produces the read-error template with the parameter name and a detail made of the given
        /// message (or the default failed-read text), a space, and the exception message if there
        /// is one. For example, for an exception with message "Timeout", the detail is
        /// "&lt;failed-read text&gt; Timeout".
        /// </summary>
        private void WriteLog_OperationRead(string parameter, string mes = null, Exception e = null)
        {
            var exceptionMessage = e == null ? string.Empty : e.Message; 

            _runtime.LogError(
                string.Format(LogOperationRead,
                    parameter, (mes ?? LogFailedRead) + " " + exceptionMessage));
        }

        /// <summary>
        /// The write counterpart of WriteLog_OperationRead, with the same composition rules but
        /// using the write-error template and the default failed-write text.
        /// </summary>
        private void WriteLog_OperationWrite(string parameter, string mes = null, Exception e = null)
        {
            var exceptionMessage = e == null ? string.Empty : e.Message; 
            _runtime.LogError(
                string.Format(LogOperationWrite, 
                    parameter, (mes ?? LogFailedWrite) + " " + exceptionMessage));
        }

        private string LogParsingError(string value)
        {
            return string.Format(Main.GetString(Resources.Log_ParsingError), value);
        }

        /// <summary>
        /// These properties call Main.GetString on every access instead of caching, so each log
        /// line picks up the localized text current at that moment.
        /// </summary>
        private string LogFailedRead => Main.GetString(Resources.Log_FailedReadFromDevice);

        private string LogFailedWrite => Main.GetString(Resources.Log_FailedWriteToDevice);

        private string LogOperationRead => Main.GetString(Resources.Log_ReadError);
        
        private string LogOperationWrite => Main.GetString(Resources.Log_WriteError);


        private void SetState(IEnumerable<FieldInfo> fields, bool res)
        {
            foreach (var g in fields)
            {
                if (!(g.GetValue(this) is Parameter p))
                {
                    continue;
                }

                p.ExecState = res ? ParExecStates.Complated : ParExecStates.Failed;
            }
        }
    }
}
