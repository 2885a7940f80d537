using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers;

/// <summary>
/// Создает панель выбора способа ввода номеров МДИ для сервисных операций
/// </summary>
public class SciChoserCreator
{
    /// <summary>
    /// Index of the preselected item in the combo box; these are public mutable statics, so
    /// changing one affects every panel created afterwards.
    /// </summary>
    public static int DEFAULT_INDEX_COMBO_BOX = 0;
    /// <summary>
    /// With "all" enabled the fourth item, "CountAllConnectedDevices", is the default, so index 3
    /// must stay its position.
    /// </summary>
    public static int DEFAULT_INDEX_COMBO_BOX_WITH_ALL = 3;

    /// <summary>
    /// Создает панель выбора способа ввода номеров МДИ для сервисных операций
    /// </summary>
    /// <param name="mainComboBox">ComboBox выбора источника</param>
    /// <param name="slaveTextBox">TextBox ручного ввода</param>
    /// <param name="slaveComboBox">ComboBox списка из диапазона (1-4000)</param>
    /// <param name="btnRead">Кнопка чтения номеров</param>
    /// <param name="toolbarMainLayout">Главный WrapPanel, на который элементы добавляются.</param>
    /// <param name="inputWithButtonStackPanel">Группирующий StackPanel для slaveComboBoxWithSn и btnRead.</param>
    /// <param name="needAll">Нужно ли наличие опции "Все подключенные". (Прим.: при наличии - перезаписывает выбранную опцию по умолчанию)</param>
    public static void CreateSciChosePanel(out ParameterValueWithCaption mainComboBox,
                                           out ParameterValueWithCaption slaveTextBox,
                                           out ParameterValueWithCaption slaveComboBox, 
                                           out ParameterValueWithCaption slaveComboBoxWithSn,
                                           out AtPushButton btnRead,
                                           out AtWrapPanel toolbarMainLayout, 
                                           out AtWrapPanel inputWithButtonStackPanel,
                                           bool needAll = true)
    {
        // The default combo item decides which input starts visible, so this choice must agree
        // with the visibility set further down.
        if (needAll)
        {
            mainComboBox = CreateDefaultMainComboBoxWithAll();
        }       
        else
        {
            mainComboBox = CreateDefaultMainComboBox(); 
        }

        slaveTextBox = new ParameterValueWithCaption()
        {
            Caption = Main.GetString("EnterMdiNumbers"),
            Editor = Editor.CreateCommonTextEditor(),
            Orientation = PanelOrientation.Horizontal,
        };

        // Lists 4000 entries starting at 1, matching the 1..4000 limit used for number ranges.
        slaveComboBox = new ParameterValueWithCaption()
        {
            Caption = Main.GetString("SelectMdiNumbers"),
            Editor = Editor.CreateCommonListBox(GetArrayOfFullListSCI(1, 4000)),
            Orientation = PanelOrientation.Horizontal
        };
        slaveComboBox.SetProperty<Width, double>(220.0);

        // Read-only field that shows the serial-number list; it starts with the empty-list
        // message.
        slaveComboBoxWithSn = new ParameterValueWithCaption()
        {
            Caption = Main.GetString("SelectMdiNumbers"),
            Editor = Editor.CreateCommonTextEditor(),
            Value = Main.GetString("Message_TheListIsEmpty"),
            Editable = false,
            Orientation = PanelOrientation.Horizontal, 
        };

        btnRead = new AtPushButton()
        {
            IsEnabled = true,
            Caption = Main.GetString("ReadSn")
        };

        toolbarMainLayout = new AtWrapPanel()
        {
            Orientation = PanelOrientation.Vertical
        };

        inputWithButtonStackPanel = new AtWrapPanel()
        {
            Orientation = PanelOrientation.Vertical,
        };

        // Скрываем дополнительные элементы и кнопку изначально
        if (needAll)
        {   slaveTextBox.Visible = false;
        } 
        else
        {   slaveTextBox.Visible = true;        
        }
        // Only slaveTextBox depends on needAll: it is shown when manual entry (index 0) is the
        // default and hidden when "all" (index 3) is.
        slaveComboBox.Visible = false;
        inputWithButtonStackPanel.Visible = false;

        // Группирующий
        inputWithButtonStackPanel.Children.Add(slaveComboBoxWithSn);
        inputWithButtonStackPanel.Children.Add(btnRead);

        // Связываем теги, чтобы найти элементы при переключении
        mainComboBox.Tag = "mainComboBox";
        // SwitchMainComboBox takes the controls directly, so these tags serve only code that looks
        // controls up by tag; renaming them breaks such lookups.
        slaveTextBox.Tag = "slaveTextBox";
        slaveComboBox.Tag = "slaveComboBox";
        inputWithButtonStackPanel.Tag = "inputWithButtonStackPanel";

        // Добавляем всё по очереди на общую панель
        toolbarMainLayout.Children.Add(mainComboBox);
        toolbarMainLayout.Children.Add(slaveTextBox);
        toolbarMainLayout.Children.Add(slaveComboBox);
        toolbarMainLayout.Children.Add(inputWithButtonStackPanel);
    }

    /// <summary>
    /// Сначала создаем массив из count чисел, начиная со start, затем конкатенцию с префиксом "МДИ"
    /// </summary>
    /// <returns>Массив строк типа "МДИ [Номер]"</returns>
    public static string[] GetArrayOfFullListSCI(int start, int count)
    {
        // Same range rules as GetArrayNumbers; the "MDI" prefix is localized on every element, so
        // (1, 2) gives two strings ending in " 1" and " 2".
        return Enumerable
            .Range(start, count) // Диапазон от start до start + count - 1
            .Select(i => $"{Main.GetString("MDI")} {i}") // Преобразуем каждое число и вставляем в строку также
            .ToArray(); // И складываем в массив
    }

    /// <summary>
    /// Отображает / скрывает панели ввода номеров в зависимости от режима
    /// </summary>
    /// <param name="selectedValue">Значение в комбобоксе</param>
    /// <param name="slaveTextBox">TextBox ручного ввода</param>
    public static void SwitchMainComboBox(ParameterValue selectedValue,
                                          ParameterValueWithCaption slaveTextBox,
                                          ParameterValueWithCaption slaveComboBox,
                                          ParameterValueWithCaption slaveComboBoxWithSn,
                                          AtWrapPanel inputWithButtonStackPanel)
    {
        // Попытка конвертировать из Value в int
        // Преобразуем число в тип из enum
        int intTypeInput = Convert.ToInt32(selectedValue.Value);

        // Попытка конвертировать Value в тип InputTypes
        bool isSuccess = Enum.TryParse(typeof(InputTypes), intTypeInput.ToString(), out object? result);
        // Convert.ToInt32 throws on a null or non-numeric Value before this point. Enum.TryParse
        // also accepts numbers that match no InputTypes member; such values pass this check, hide
        // everything and fall through the switch.
        if (isSuccess && result is InputTypes type) // преобразуем результат из интового формата в enum)
        {
            // Скрываем прежде всего все элементы
            slaveTextBox.Visible = false; slaveTextBox.Value = null;
            // Clears the hidden inputs so a number entered in one mode is not carried into
            // another; the serial-number field keeps its text.
            slaveComboBox.Visible = false; slaveComboBox.Value = null;
            slaveComboBoxWithSn.Visible = false;
            inputWithButtonStackPanel.Visible = false;

            switch (type)
            {
                // Reading all connected devices needs no number input, so everything stays hidden.
                case InputTypes.ReadAll:
                    break;
                case InputTypes.InputTextBox:
                    slaveTextBox.Visible = true;
                    break;
                case InputTypes.InputComboBox:
                    slaveComboBox.Visible = true;
                    break;
                case InputTypes.InputComboBoxWithButton:
                    slaveComboBoxWithSn.Visible = true;
                    inputWithButtonStackPanel.Visible = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Создает ComboBox с выбранным значением по умолчанию: использование опции "Все подключенные"
    /// </summary>
    public static ParameterValueWithCaption CreateDefaultMainComboBoxWithAll()
    {
        // Combo box items are in the order of InputTypes, since the selected index is later parsed
        // as that enum; the extra item sits last.
        return new ParameterValueWithCaption()
        {
            Caption = Main.GetString("SelectTypeInputMdiNumbers"),
            Editor = Editor.CreateCommonComboBox(new object[] {
                Main.GetString("EnteringValuesIntoTextField"),
                Main.GetString("SelectFromFullListMdi"),
                Main.GetString("SelectFromListMdiWithSerialNumbers"),
                Main.GetString("CountAllConnectedDevices") }),
            Value = DEFAULT_INDEX_COMBO_BOX_WITH_ALL,
            Orientation = PanelOrientation.Horizontal,
            
        };
    }
    
    /// <summary>
    /// Создает ComboBox с выбранным значением по умолчанию: ручной ввод
    /// </summary>
    public static ParameterValueWithCaption CreateDefaultMainComboBox()
    {
        return new ParameterValueWithCaption()
        {
            Caption = Main.GetString("SelectTypeInputMdiNumbers"),
            Editor = Editor.CreateCommonComboBox(new object[] {
                Main.GetString("EnteringValuesIntoTextField"),
                Main.GetString("SelectFromFullListMdi"),
                Main.GetString("SelectFromListMdiWithSerialNumbers"), }),
            Value = DEFAULT_INDEX_COMBO_BOX,
            Orientation = PanelOrientation.Horizontal,
            
        };
    }
}
