/*
 * Fluent builder that gathers validators, an editor, an initial value and an update callback, then
 * creates a ParameterValue from them. AddValidator maps a ValidateService to one static method of
 * Validators and appends it, so several services can be chained. AddEditor, SetValue and
 * AddDelUpdate each overwrite their previous setting. Build passes the gathered validator list to
 * the ParameterValue constructor and assigns the other settings in an object initialiser.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using System.Collections.Generic;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Util
{
    internal class ParValueBuilder
    {

        /// <summary>
        /// Keeps the order of addition; adding the same service twice registers its validator
        /// twice.
        /// </summary>
        List<ParameterValue.ValidationDelegate> _validationDelegetes = new List<ParameterValue.ValidationDelegate>();
        Editor _editor;
        object _value;
        ParameterValueUpdatedDelegate _stateUpdated;

        public ParValueBuilder()
        {

        }

        public ParValueBuilder(ValidateService service)
        {
            AddValidator(service);
        }

        public ParValueBuilder AddValidator(ValidateService service)
        {
            // A service with no case here falls to default, adds nothing and still returns the
            // builder, so an unmapped service goes unnoticed in a chain.
            switch (service)
            {
                case ValidateService.PasswordPhyToModem:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidatePassword));
                    break;
                case ValidateService.Apn:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidateApn));
                    break;
                case ValidateService.ApnUserAndPassword:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidateApnUserAndPassword));
                    break;
                case ValidateService.IpOrDns:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidateIpOrDns));
                    break;
                case ValidateService.Dns:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidateDns));
                    break;
                case ValidateService.OnlyDigit:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidateOnlyDigit));
                    break;
                case ValidateService.PhoneNumberValidate:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidationPhoneNumber));
                    break;
                case ValidateService.IpOrDnsNullable:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidateIpOrDnsNullable));
                    break;
                case ValidateService.IntZeroable:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidateIntZeroable));
                    break;
                case ValidateService.ValidateFileName:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidateFileName));
                    break;
                // ApnCtrl uses the variant that rejects an empty string, whereas
                // ApnUserAndPassword above accepts it.
                case ValidateService.ApnCtrl:
                    _validationDelegetes.Add(new ParameterValue.ValidationDelegate(Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Validators.Validators.ValidateApnUserAndPasswordCtrl));
                    break;
                default:
                    break;
            }
            // Returning the builder allows chains such as
            // CreateBuilder(ValidateService.Apn).AddEditor(editor).SetValue("x").Build().
            return this;
        }

        /// <summary>
        /// Only the last editor set is kept. The same holds for SetValue and AddDelUpdate, and a
        /// setting never made reaches the built value as null.
        /// </summary>
        public ParValueBuilder AddEditor(Editor editor)
        {
            _editor = editor;
            return this;
        }

        public ParValueBuilder SetValue(object value)
        {
            _value = value;
            return this;
        }

        public ParValueBuilder AddDelUpdate(ParameterValueUpdatedDelegate parameterValueUpdatedDelegate)
        {
            _stateUpdated = parameterValueUpdatedDelegate;
            return this;
        }

        public ParameterValue Build()
        {
            // Initialisers run after the constructor, so Editor, Value and ValueUpdated are
            // assigned on an object that already holds the validator list. Building more than once
            // passes the same list object each time.
            ParameterValue result = new ParameterValue(_validationDelegetes)
            {
                Editor = _editor,
                Value = _value,
                ValueUpdated = _stateUpdated
            };

            return result;
        }






    }


}
