using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public class LoaderView : UserControl
    {
        public static readonly Avalonia.StyledProperty<string> ViewHeaderProperty = Avalonia.AvaloniaProperty.Register<global::Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.LoaderView, string>("ViewHeader", "");

        [System.CodeDom.Compiler.GeneratedCode("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "11.3.12.0")]
        internal UserControl loader;

        public string ViewHeader
        {
            get
            {
                return base.GetValue(ViewHeaderProperty);
            }
            set
            {
                base.SetValue(ViewHeaderProperty, value);
            }
        }

        public LoaderView()
        {
            InitializeComponent(true);
        }

        [System.CodeDom.Compiler.GeneratedCode("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "11.3.12.0")]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml) {
                global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
            }
            var nameScope = this.FindNameScope();
            this.loader = nameScope != null ? nameScope.Find<UserControl>("loader") : null;
        }
    }
}
