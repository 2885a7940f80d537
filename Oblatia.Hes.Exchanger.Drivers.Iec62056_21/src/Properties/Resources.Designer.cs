namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Properties
{
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0"), System.Diagnostics.DebuggerNonUserCode()]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ErrorValidationNumberRequest
        {
            get
            {
                return ResourceManager.GetString("ErrorValidationNumberRequest", resourceCulture);
            }
        }

        internal static string ErrorValidationWaiting
        {
            get
            {
                return ResourceManager.GetString("ErrorValidationWaiting", resourceCulture);
            }
        }

        internal static string HashOpenSession
        {
            get
            {
                return ResourceManager.GetString("HashOpenSession", resourceCulture);
            }
        }

        internal static string LibDescription
        {
            get
            {
                return ResourceManager.GetString("LibDescription", resourceCulture);
            }
        }

        internal static string LibName
        {
            get
            {
                return ResourceManager.GetString("LibName", resourceCulture);
            }
        }

        internal static string SettingsAddressDevice
        {
            get
            {
                return ResourceManager.GetString("SettingsAddressDevice", resourceCulture);
            }
        }

        internal static string SettingsPasswordDevice
        {
            get
            {
                return ResourceManager.GetString("SettingsPasswordDevice", resourceCulture);
            }
        }

        internal static string SettingsResendCount
        {
            get
            {
                return ResourceManager.GetString("SettingsResendCount", resourceCulture);
            }
        }

        internal static string SettingsWaitTime
        {
            get
            {
                return ResourceManager.GetString("SettingsWaitTime", resourceCulture);
            }
        }
    }
}
