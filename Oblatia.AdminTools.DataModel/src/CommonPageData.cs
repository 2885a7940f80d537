using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Data of a table page: a toolbar of widgets, the columns and the rows (one parameter per row,
/// one value per column), and the actions the page supports.
/// </summary>
public class CommonPageData : PageDataBase
{
    private readonly Action<CommonPageData>? _reconfigure;

    public CommonPageData(CommonDataPageZone<IDrawableWidget> toolbar, IEnumerable<AtDataColumn> columns,
        ObservableCollection<Parameter> tables, IEnumerable<DeviceActionType>? actions = null,
        bool showCheckBox = false, Action<CommonPageData>? reconfigure = null, Func<CommonPageData>? recreate = null)
    {
        Toolbar = toolbar;
        Columns = new(columns);
        DataSource = tables;
        Actions = actions?.ToArray() ?? [];
        ShowCheckBox = showCheckBox;
        _reconfigure = reconfigure;
        Recreate = recreate;
    }

    public CommonDataPageZone<IDrawableWidget> Toolbar { get; }

    public ObservableCollection<AtDataColumn> Columns { get; }

    /// <summary>
    /// The rows: one parameter per row, its values are the cells.
    /// </summary>
    public ObservableCollection<Parameter> DataSource { get; set; }

    public IReadOnlyList<DeviceActionType> Actions { get; }

    /// <summary>
    /// Rows carry a check box that selects them for the exchange.
    /// </summary>
    public bool ShowCheckBox { get; }

    /// <summary>
    /// Builds the page data anew (e.g. after the device's configuration changed).
    /// </summary>
    public Func<CommonPageData>? Recreate { get; }

    /// <summary>
    /// Hands this page's state (toolbar values...) to the data of a freshly built page.
    /// </summary>
    public override void CopySettingsTo(PageDataBase target)
    {
        if (target is CommonPageData data)
            _reconfigure?.Invoke(data);
    }
}
