/*
 * Lets a user read and write a default password for each meter type, shown as one configuration
 * group on a special-parameters page. The constructor creates one text parameter per meter type,
 * keeps each in its own property and adds them all to the group. Exchange pairs those properties
 * with meter types through GetMeterTypeAndEnumsList. It then sends the device either the selected
 * types or type/password pairs, calling a device method by name, and copies the passwords that
 * come back into the matching parameters. The constructor must run before Exchange, because the
 * pair list reads the properties it sets.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.SpecialParameters;

public class DefaultPasswordsGroup : GroupWrapperBase
{
    /// <summary>
    /// Builds a fresh list pairing each meter type with the parameter property created for it,
    /// reading the properties at call time so the pairs hold whatever the constructor assigned.
    /// Each meter type must appear only once, since Exchange turns this list into a dictionary
    /// keyed by type and ToDictionary throws on a repeated key.
    /// </summary>
    List<MeterTypeAndEnum> GetMeterTypeAndEnumsList()
    {
        return
        [
            new(Ce805mMeterType.CE100, _ce100Parameter),
            new(Ce805mMeterType.CE102_R5_1, _ce102r5_1Parameter),
            new(Ce805mMeterType.CE201, _ce201Parameter),
            new(Ce805mMeterType.CE207, _ce207Parameter),
            new(Ce805mMeterType.CE207_SPDS, _ce207SpdsParameter),
            new(Ce805mMeterType.CE207_UNB, _ce207UnbParameter),
            new(Ce805mMeterType.CE208_BY, _ce208ByParameter),
            new(Ce805mMeterType.CE208_SPDS, _ce208SpdsParameter),
            new(Ce805mMeterType.CE208_DLP, _ce208DlpParameter),
            new(Ce805mMeterType.CE208_IEC, _ce208IecParameter),
            new(Ce805mMeterType.CE208_SMP, _ce208SmpParameter),
            new(Ce805mMeterType.CE300, _ce300Parameter),
            new(Ce805mMeterType.CE301, _ce301Parameter),
            new(Ce805mMeterType.CE303, _ce303Parameter),
            new(Ce805mMeterType.CE307, _ce307Parameter),
            new(Ce805mMeterType.CE307_UNB, _ce307UnbParameter),
            new(Ce805mMeterType.CE307_R33, _ce307R33Parameter),
            new(Ce805mMeterType.CE307_SPDS, _ce307SpdsParameter),
            new(Ce805mMeterType.CE308_SPDS, _ce308SpdsParameter),
            new(Ce805mMeterType.CE308_DLP, _ce308DlpParameter),
            new(Ce805mMeterType.CE308_IEC, _ce308IecParameter),
            new(Ce805mMeterType.CE308_SMP, _ce308SmpParameter),
            new(Ce805mMeterType.CE318_BY, _ce318ByParameter),
            new(Ce805mMeterType.ATOM_1, _atom1Parameter),
            new(Ce805mMeterType.ATOM_3, _atom3Parameter),
            new(Ce805mMeterType.DlmsMeter1Phase, _onePhaseMeterDlmsParameter),
            new(Ce805mMeterType.DlmsMeter3Phase, _threePhaseMeterDlmsParameter),
        ];
    }

    /// <summary>
    /// Each property holds a direct reference to one parameter in the group, so Exchange can match
    /// group parameters back to their meter types by comparing references.
    /// </summary>
    Parameter _ce100Parameter { get; set; }
    Parameter _ce102r5_1Parameter { get; set; }
    Parameter _ce201Parameter { get; set; }
    Parameter _ce207Parameter { get; set; }
    Parameter _ce207SpdsParameter { get; set; }
    Parameter _ce207UnbParameter { get; set; }
    Parameter _ce208ByParameter { get; set; }
    Parameter _ce208SpdsParameter { get; set; }
    Parameter _ce208DlpParameter { get; set; }
    Parameter _ce208IecParameter { get; set; }
    Parameter _ce208SmpParameter { get; set; }
    Parameter _ce300Parameter { get; set; }
    Parameter _ce301Parameter { get; set; }
    Parameter _ce303Parameter { get; set; }
    Parameter _ce307Parameter { get; set; }
    Parameter _ce307UnbParameter { get; set; }
    Parameter _ce307R33Parameter { get; set; }
    Parameter _ce307SpdsParameter { get; set; }
    Parameter _ce308SpdsParameter { get; set; }
    Parameter _ce308DlpParameter { get; set; }
    Parameter _ce308IecParameter { get; set; }
    Parameter _ce308SmpParameter { get; set; }
    Parameter _ce318ByParameter { get; set; }
    Parameter _atom1Parameter { get; set; }
    Parameter _atom3Parameter { get; set; }
    Parameter _onePhaseMeterDlmsParameter { get; set; }
    Parameter _threePhaseMeterDlmsParameter { get; set; }

    public DefaultPasswordsGroup(Runtime runtime)
    {
        _runtime = runtime;
        // Each element is an assignment expression, so a single step both stores the new parameter
        // in its property and adds it to the collection; the collection order therefore follows
        // this listing. Every entry uses the same text editor arguments, 0 and 20.
        var parameters = new ObservableCollection<Parameter>
        {
            (_ce100Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE100", Editor.CreateCommonTextEditor(0, 20))),
            (_ce102r5_1Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE102_R5_1", Editor.CreateCommonTextEditor(0, 20))),
            (_ce201Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE201", Editor.CreateCommonTextEditor(0, 20))),
            (_ce207Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE207", Editor.CreateCommonTextEditor(0, 20))),
            (_ce207SpdsParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE207_SPDS", Editor.CreateCommonTextEditor(0, 20))),
            (_ce207UnbParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE207_UNB", Editor.CreateCommonTextEditor(0, 20))),
            (_ce208ByParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE208_BY", Editor.CreateCommonTextEditor(0, 20))),
            (_ce208SpdsParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE208_SPDS", Editor.CreateCommonTextEditor(0, 20))),
            (_ce208DlpParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE208_DLP", Editor.CreateCommonTextEditor(0, 20))),
            (_ce208IecParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE208_IEC", Editor.CreateCommonTextEditor(0, 20))),
            (_ce208SmpParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE208_SMP", Editor.CreateCommonTextEditor(0, 20))),
            (_ce300Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE300", Editor.CreateCommonTextEditor(0, 20))),
            (_ce301Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE301", Editor.CreateCommonTextEditor(0, 20))),
            (_ce303Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE303", Editor.CreateCommonTextEditor(0, 20))),
            (_ce307Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE307", Editor.CreateCommonTextEditor(0, 20))),
            (_ce307UnbParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE307_UNB", Editor.CreateCommonTextEditor(0, 20))),
            (_ce307R33Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE307_R33", Editor.CreateCommonTextEditor(0, 20))),
            (_ce307SpdsParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE307_SPDS", Editor.CreateCommonTextEditor(0, 20))),
            (_ce308SpdsParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE308_SPDS", Editor.CreateCommonTextEditor(0, 20))),
            (_ce308DlpParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE308_DLP", Editor.CreateCommonTextEditor(0, 20))),
            (_ce308IecParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE308_IEC", Editor.CreateCommonTextEditor(0, 20))),
            (_ce308SmpParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE308_SMP", Editor.CreateCommonTextEditor(0, 20))),
            (_ce318ByParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_CE318_BY", Editor.CreateCommonTextEditor(0, 20))),
            (_atom1Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_ATOM_1", Editor.CreateCommonTextEditor(0, 20))),
            (_atom3Parameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_ATOM_3", Editor.CreateCommonTextEditor(0, 20))),
            (_onePhaseMeterDlmsParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_1_PHASE_METER_DLMS", Editor.CreateCommonTextEditor(0, 20))),
            (_threePhaseMeterDlmsParameter = new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_3_PHASE_METER_DLMS", Editor.CreateCommonTextEditor(0, 20))),
        };


        // The caption is looked up by the class name, and the symbol joins the page and group
        // names, giving "SpecialParametersPage_DefaultPasswordsGroup".
        group = new()
        {
            Caption = Main.GetString(nameof(DefaultPasswordsGroup)),
            Symbol = $"{nameof(SpecialParametersPage)}_{nameof(DefaultPasswordsGroup)}",
            Parameters = parameters,
        };
    }


    /// <summary>
    /// Runs one read or one write of the default passwords for the parameters marked for use, then
    /// stores the device's answer back into those parameters.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        var meterTypeAndEnums = GetMeterTypeAndEnumsList();
        var typeToEnum = meterTypeAndEnums.ToDictionary(x => x.Ce805MMeterType);
        // Only parameters whose State is Use take part, and each is mapped back to its meter type
        // by finding the pair that holds the same parameter, so the types keep the group's order.
        // Every group parameter needs a pair, because FirstOrDefault returns null when there is
        // none and reading its meter type then fails. Example: with only the CE100 and CE301
        // parameters in use, types becomes [CE100, CE301].
        var typesWithParameters = group.Parameters
            .Where(x => x.State == ParameterState.Use)
            .Select(item => meterTypeAndEnums.FirstOrDefault(x => x.Parameter == item).Ce805MMeterType).ToList();

        var types = typesWithParameters.ToArray();

        MdiDefaultPassword[] passwords;
        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var mdiDefaultPasswords = 
                new List<MdiDefaultPassword>();

            // Each type came from the same pair list, so the lookup finds it. The password sent is
            // the text of the parameter's first value, or an empty string when that value is null.
            foreach (var item in types)
            {
                if (typeToEnum.TryGetValue(item, out var typeAndEnum))
                {
                    mdiDefaultPasswords.Add(new MdiDefaultPassword
                    {
                        MdiType = typeAndEnum.Ce805MMeterType,
                        DefaultPassword = typeAndEnum.Parameter?.Values[0]?.Value?.ToString() ?? string.Empty,
                    });
                }
            }

            // The device method is passed by name together with the array of type/password pairs,
            // and the returned array feeds the copy-back loop below.
            passwords = await context.ExecuteAsync<MdiDefaultPassword[]>(group, nameof(context.Device.WriteMwdiDfltPassword), mdiDefaultPasswords.ToArray(), ct);
        }
        else
        {
            // A read sends only the selected meter types and gets type/password pairs back.
            passwords = await context.ExecuteAsync<MdiDefaultPassword[]>(group, nameof(context.Device.ReadMwdiDfltPassword), types, ct);
        }

        // Each returned entry is routed to its parameter by meter type. Entries for types with no
        // pair are skipped, and the null-conditional assignment leaves a null parameter untouched.
        // Continuing the example, a reply for CE301 sets the first value of the CE301 parameter to
        // the returned password.
        foreach (var it in passwords)
        {
            var enumType = it.MdiType;
            Parameter? parameter = new Parameter();

            if (typeToEnum.TryGetValue(enumType, out var typeAndEnum))
            {
                parameter = typeAndEnum.Parameter;
                parameter?.Values[0].Value = it.DefaultPassword;
            }
        }
    }

    /// <summary>
    /// Pairs one meter type with the parameter that edits its default password. The type is fixed
    /// at construction, while the parameter can be replaced.
    /// </summary>
    public class MeterTypeAndEnum
    {
        public Ce805mMeterType Ce805MMeterType { get; }
        public Parameter Parameter { get; set; }

        public MeterTypeAndEnum(Ce805mMeterType meterType, Parameter parameter)
        {
            Ce805MMeterType = meterType;
            Parameter = parameter;
        }
    }
}
