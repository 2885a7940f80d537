/*
 * Edits the meter's DLMS settings as one block: security policy, GMAC use, authentication key and
 * encryption key. The constructor builds the four editors and keeps a reference to each. Exchange
 * either assembles a DlmsSettings from the current editor values and writes it in one call, or
 * reads one DlmsSettings and copies each field back into its editor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.SpecialParameters;

public class DlmsParametersGroup : GroupWrapperBase
{
    /// <summary>
    /// Resource keys that are localized into the labels of the security policy combo box.
    /// </summary>
    private static readonly string[] SecurityPolicyValue = new[]
    {
        "NoSecurity",
        "AuthenticationOnly",
        "EncryptionOnly",
        "AuthenticationAndEncryption",
        "AuthenticationOnly01",
        "AuthenticationAndEncryption11",
    };

    private static readonly SecurityPolicy[] _securityPolicyFiltered = new[]
    {
        SecurityPolicy.NoSecurity,
        SecurityPolicy.AuthenticationOnly,
    };

    public DlmsParametersGroup(Runtime runtime)
    {
        _runtime = runtime;
        group = new Group
        {
            Caption = Main.GetString("DlmsParametersGroup"),
            Symbol = "SpecialParametersPage_DlmsParametersGroup",
            Parameters = new ObservableCollection<Parameter>
            {
                _securityPolicyParameter = new ReadWriteRelationParameter("CEAR_DLMS_PARAMS_SECURITY_POLICY", "DlmsParametersGroup", Editor.CreateCommonComboBox(LocalizeHelper.LocalizeStrings(SecurityPolicyValue))),
                _usageGmacParameter = new ReadWriteRelationParameter("CEAR_DLMS_PARAMS_USAGE_GMAC", "DlmsParametersGroup", Editor.CreateCheckbox()),
                _authKeyParameter = new ReadWriteRelationParameter("CEAR_DLMS_PARAMS_AUTH_KEY", "DlmsParametersGroup", Editor.CreateCommonPasswordEditor()),
                _encryptionKeyParameter = new ReadWriteRelationParameter("CEAR_DLMS_PARAMS_ENCRYPTION_KEY", "DlmsParametersGroup", Editor.CreateCommonPasswordEditor()),
            }
        };
    }

    private Parameter _securityPolicyParameter { get; set; }
    private Parameter _usageGmacParameter { get; set; }
    private Parameter _authKeyParameter { get; set; }
    private Parameter _encryptionKeyParameter { get; set; }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // The policy is rebuilt by converting the parameter value to an integer and casting it
            // to SecurityPolicy, so a missing value gives 0. A value that cannot be converted to
            // an integer makes Convert.ToInt32 throw before anything is written. A missing
            // checkbox gives false, and the keys are sent as strings.
            DlmsSettings dlmsSettings = new()
            {
                SecurityPolicy = (SecurityPolicy)Convert.ToInt32(_securityPolicyParameter?.Values[0].Value),
                UsageGmac = Convert.ToBoolean(_usageGmacParameter?.Values[0].Value),
                AuthKey = Convert.ToString(_authKeyParameter?.Values[0].Value),
                EncryptionKey = Convert.ToString(_encryptionKeyParameter?.Values[0].Value)
            };

            await ExchangeHelpers.ExecuteAsync<DlmsSettings>(context, group, "WriteDlmsParameters", dlmsSettings, ct);
        }
        else
        {
            // The read mirrors the write: one request fills all four editors.
            var dlmsSettings = await
                   ExchangeHelpers.ExecuteAsync<DlmsSettings>(context, group, "ReadDlmsParameters", ct);

            if (_securityPolicyParameter is not null)
            {
                // The policy is stored back as its integer, the same form the write branch
                // converts from. A read followed by a write therefore sends the same policy back.
                _securityPolicyParameter.Values[0].Value = (int)dlmsSettings.SecurityPolicy;
            }

            if (_usageGmacParameter is not null)
                _usageGmacParameter.Values[0].Value = dlmsSettings.UsageGmac;

            if (_authKeyParameter is not null)
                _authKeyParameter.Values[0].Value = dlmsSettings.AuthKey;

            if (_encryptionKeyParameter is not null)
                _encryptionKeyParameter.Values[0].Value = dlmsSettings.EncryptionKey;
        }
    }
}
