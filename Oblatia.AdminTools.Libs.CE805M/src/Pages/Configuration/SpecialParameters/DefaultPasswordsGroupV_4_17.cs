/*
 * Shows and exchanges the default passwords that the CE805M device keeps per meter type, one
 * editable text parameter for each of 29 types. The constructor builds the parameter group and
 * keeps each parameter in its own property. Exchange pairs those properties with meter type values
 * through GetMeterTypeAndEnumsList. It collects the types whose parameters the user selected, and
 * then either reads their passwords or writes the edited text. In both modes it copies each
 * password in the response back into the parameter for that type, so the constructor must run
 * before any pairing is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.SpecialParameters;

/// <summary>
/// Keeps two lists in step: the order of parameters in the group and the type-to-parameter pairs.
/// Adding a meter type means adding a property, an entry in the constructor and an entry in
/// GetMeterTypeAndEnumsList.
/// </summary>
public class DefaultPasswordsGroupV_4_17 : GroupWrapperBase
{
    public DefaultPasswordsGroupV_4_17(Runtime runtime)
    {
        _runtime = runtime;

        // The group is fully built before it is assigned to the base field, so Exchange only ever
        // sees the finished parameter collection.
        var g = new Oblatia.AdminTools.DataModel.Group
        {
            Caption = Main.GetString("DefaultPasswordsGroup"),
            Symbol = "SpecialParametersPage_DefaultPasswordsGroup"
        };

        // Each entry both adds a parameter to the group and stores it in a property. The same
        // object is therefore reachable by position in the group and by meter type in the pairing
        // list.
        g.Parameters = new System.Collections.ObjectModel.ObservableCollection<Parameter>
        {
            (_ce100Parameter = Func("CE100")),
            (_ce102r5_1Parameter = Func("CE102_R5_1")),
            (_ce201Parameter = Func("CE201")),
            (_ce207Parameter = Func("CE207")),
            (_ce207SpdsParameter = Func("CE207_SPDS")),
            (_ce207UnbParameter = Func("CE207_UNB")),
            (_ce208ByParameter = Func("CE208_BY")),
            (_ce208SpdsParameter = Func("CE208_SPDS")),
            (_ce208DlpParameter = Func("CE208_DLP")),
            (_ce208IecParameter = Func("CE208_IEC")),
            (_ce208SmpParameter = Func("CE208_SMP")),
            (_ce210Parameter = Func("CE210")),
            (_ce300Parameter = Func("CE300")),
            (_ce301Parameter = Func("CE301")),
            (_ce303Parameter = Func("CE303")),
            (_ce307Parameter = Func("CE307")),
            (_ce307UnbParameter = Func("CE307_UNB")),
            (_ce307R33Parameter = Func("CE307_R33")),
            (_ce307SpdsParameter = Func("CE307_SPDS")),
            (_ce308SpdsParameter = Func("CE308_SPDS")),
            (_ce308DlpParameter = Func("CE308_DLP")),
            (_ce308IecParameter = Func("CE308_IEC")),
            (_ce308SmpParameter = Func("CE308_SMP")),
            (_ce310Parameter = Func("CE310")),
            (_ce318ByParameter = Func("CE318_BY")),
            (_atom1Parameter = Func("ATOM_1")),
            (_atom3Parameter = Func("ATOM_3")),
            (_onePhaseMeterDlmsParameter = Func("1_PHASE_METER_DLMS")),
            (_threePhaseMeterDlmsParameter = Func("3_PHASE_METER_DLMS"))
        };

        group = g;

        // Local factory; every parameter gets the same identifier prefix and a text editor created
        // with arguments 0 and 20, differing only in the suffix.
        Parameter Func(string suffix)
        {
            return new ReadWriteParameter("CEAR_MWDI_DFLT_PASSWORD_" + suffix, Editor.CreateCommonTextEditor(0, 20));
        }

    }

    /// <summary>
    /// These properties are how GetMeterTypeAndEnumsList finds each parameter. They are set only in
    /// the constructor.
    /// </summary>
    private Parameter _ce100Parameter { get; set; }
    private Parameter _ce102r5_1Parameter { get; set; }
    private Parameter _ce201Parameter { get; set; }
    private Parameter _ce207Parameter { get; set; }
    private Parameter _ce207SpdsParameter { get; set; }
    private Parameter _ce207UnbParameter { get; set; }
    private Parameter _ce208ByParameter { get; set; }
    private Parameter _ce208SpdsParameter { get; set; }
    private Parameter _ce208DlpParameter { get; set; }
    private Parameter _ce208IecParameter { get; set; }
    private Parameter _ce208SmpParameter { get; set; }
    private Parameter _ce210Parameter { get; set; }
    private Parameter _ce300Parameter { get; set; }
    private Parameter _ce301Parameter { get; set; }
    private Parameter _ce303Parameter { get; set; }
    private Parameter _ce307Parameter { get; set; }
    private Parameter _ce307UnbParameter { get; set; }
    private Parameter _ce307R33Parameter { get; set; }
    private Parameter _ce307SpdsParameter { get; set; }
    private Parameter _ce308SpdsParameter { get; set; }
    private Parameter _ce308DlpParameter { get; set; }
    private Parameter _ce308IecParameter { get; set; }
    private Parameter _ce308SmpParameter { get; set; }
    private Parameter _ce310Parameter { get; set; }
    private Parameter _ce318ByParameter { get; set; }
    private Parameter _atom1Parameter { get; set; }
    private Parameter _atom3Parameter { get; set; }
    private Parameter _onePhaseMeterDlmsParameter { get; set; }
    private Parameter _threePhaseMeterDlmsParameter { get; set; }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        // Keyed by meter type, so each response item can find its parameter directly. ToDictionary
        // throws if two entries share a meter type.
        var meterTypeAndEnumDictionary = GetMeterTypeAndEnumsList().ToDictionary(x => x.Ce805MMeterType);

        // Параметры для обмена
        var parameters = group.Parameters.Where(x => x.State == ParameterState.Selected).ToList();

        var meterTypesForRead = new List<Ce805mMeterType>();
        foreach (var item in parameters)
        {
            // Finds the pair whose Parameter is the selected item. The result keeps the group's
            // order. For example, if CE100 and ATOM_1 are selected, the result is [Ce100, Atom1].
            var meterType = meterTypeAndEnumDictionary.Values
                .FirstOrDefault(x => x.Parameter == item)!.Ce805MMeterType;
            meterTypesForRead.Add(meterType);
        }

        var readMeterTypes = meterTypesForRead.ToArray();

        MdiDefaultPassword[] presentations;

        // Проверяем тип действия и запускаем запись
        if (context.DeviceActionType == DeviceActionType.Write)
        {
            var defaultPasswordsForWriteList = new List<MdiDefaultPassword>();
            // Every type here came from the dictionary, so TryGetValue succeeds for each one.
            // Example: CE100 with text "abc" and ATOM_1 with a null value send [{Ce100, "abc"},
            // {Atom1, ""}].
            foreach (var item in readMeterTypes)
            {
                if (meterTypeAndEnumDictionary.TryGetValue(item, out var value))
                {
                    var model = new MdiDefaultPassword
                    {
                        MdiType = value.Ce805MMeterType,
                        DefaultPassword = value.Parameter?.Values[0]?.Value?.ToString() ?? string.Empty
                    };

                    defaultPasswordsForWriteList.Add(model);
                }
            }

            var defaultPasswordsForWrite = defaultPasswordsForWriteList.ToArray();

            // The operation is named by its method name. The response is an array of type and
            // password pairs, just as in the read path.
            presentations = await ExchangeHelpers.ExecuteAsync<MdiDefaultPassword[]>(context, group,
                nameof(DefaultPasswords.WriteMwdiDfltPassword), defaultPasswordsForWrite, ct);
        }
        else
        {
            // A read sends only the meter types; the passwords come back in the response.
            presentations = await ExchangeHelpers.ExecuteAsync<MdiDefaultPassword[]>(context, group,
                nameof(DefaultPasswords.ReadMwdiDfltPassword), readMeterTypes, ct);
        }

        // Runs after both a read and a write, so the parameters show whatever the device returned.
        // Response items whose type has no pair are skipped.
        foreach (var it in presentations)
        {
            Ce805mMeterType meterType = it.MdiType;
            var parameter = new Parameter();

            if (meterTypeAndEnumDictionary.TryGetValue(meterType, out var meterTypeAndEnum))
            {
                parameter = meterTypeAndEnum.Parameter;
                // The null-conditional assignment leaves a null parameter unchanged and otherwise
                // overwrites the first value slot.
                parameter?.Values[0].Value = it.DefaultPassword;
            }
        }
    }

    /// <summary>
    /// Builds a new list on every call from the current property values, so it reflects the
    /// parameters the constructor created.
    /// </summary>
    private List<MeterTypeAndEnum> GetMeterTypeAndEnumsList()
    {
        return [
            new(Ce805mMeterType.Ce100, _ce100Parameter),
            new(Ce805mMeterType.Ce102M5_1, _ce102r5_1Parameter),
            new(Ce805mMeterType.Ce201, _ce201Parameter),
            new(Ce805mMeterType.Ce207, _ce207Parameter),
            new(Ce805mMeterType.Ce207Spds, _ce207SpdsParameter),
            new(Ce805mMeterType.Ce207Unb, _ce207UnbParameter),
            new(Ce805mMeterType.Ce208By, _ce208ByParameter),
            new(Ce805mMeterType.Ce208Spds, _ce208SpdsParameter),
            new(Ce805mMeterType.Ce208Dlp, _ce208DlpParameter),
            new(Ce805mMeterType.Ce208Iec, _ce208IecParameter),
            new(Ce805mMeterType.Ce208Smp, _ce208SmpParameter),
            new(Ce805mMeterType.Ce210, _ce210Parameter),
            new(Ce805mMeterType.Ce300, _ce300Parameter),
            new(Ce805mMeterType.Ce301, _ce301Parameter),
            new(Ce805mMeterType.Ce303, _ce303Parameter),
            new(Ce805mMeterType.Ce307, _ce307Parameter),
            new(Ce805mMeterType.Ce307Unb, _ce307UnbParameter),
            new(Ce805mMeterType.Ce307R33, _ce307R33Parameter),
            new(Ce805mMeterType.Ce307Spds, _ce307SpdsParameter),
            new(Ce805mMeterType.Ce308Spds, _ce308SpdsParameter),
            new(Ce805mMeterType.Ce308Dlp, _ce308DlpParameter),
            new(Ce805mMeterType.Ce308Iec, _ce308IecParameter),
            new(Ce805mMeterType.Ce308Smp, _ce308SmpParameter),
            new(Ce805mMeterType.Ce310, _ce310Parameter),
            new(Ce805mMeterType.Ce318By, _ce318ByParameter),
            new(Ce805mMeterType.Atom1, _atom1Parameter),
            new(Ce805mMeterType.Atom3, _atom3Parameter),
            new(Ce805mMeterType.OnePhaseMeterDlms, _onePhaseMeterDlmsParameter),
            new(Ce805mMeterType.ThreePhaseMeterDlms, _threePhaseMeterDlmsParameter),
        ];
    }

    /// <summary>
    /// Pairs a meter type with its parameter. The type is fixed at construction, while the
    /// parameter may be null or replaced.
    /// </summary>
    public class MeterTypeAndEnum(Ce805mMeterType meterType, Parameter? parameter)
    {
        public Ce805mMeterType Ce805MMeterType { get; } = meterType;
        public Parameter? Parameter { get; set; } = parameter;
    }
}
