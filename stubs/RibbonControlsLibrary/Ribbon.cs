// Stand-in for the WPF Ribbon library (RibbonControlsLibrary), which no registry here serves: plain
// WPF controls with only the types and members that Thunder IRC's client uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Microsoft.Windows.Controls.Ribbon
{
    public class RibbonWindow : Window
    {
    }

    /// <summary>The application menu as the first tab, then the ribbon's tabs.</summary>
    public class Ribbon : TabControl
    {
        private RibbonApplicationMenu applicationMenu;

        public RibbonApplicationMenu ApplicationMenu
        {
            get { return applicationMenu; }
            set
            {
                applicationMenu = value;
                Items.Insert(0, new TabItem { Header = "Menu", Content = value });
            }
        }
    }

    public class RibbonApplicationMenu : ItemsControl
    {
        private object footer;

        /// <summary>Shown after the menu's items.</summary>
        public object Footer
        {
            get { return footer; }
            set
            {
                footer = value;
                Items.Add(value);
            }
        }
    }

    /// <summary>A tab whose groups stand side by side.</summary>
    [ContentProperty("Groups")]
    public class RibbonTab : TabItem
    {
        public RibbonTab()
        {
            Content = new StackPanel { Orientation = Orientation.Horizontal };
        }

        public UIElementCollection Groups
        {
            get { return ((StackPanel)Content).Children; }
        }

        public string Label
        {
            get { return (string)Header; }
            set { Header = value; }
        }
    }

    public class RibbonGroup : StackPanel
    {
        public RibbonGroup()
        {
            Orientation = Orientation.Horizontal;
            Margin = new Thickness(0, 0, 12, 0);
        }
    }

    /// <summary>A button that shows its command's LabelTitle.</summary>
    public class RibbonButton : Button
    {
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == CommandProperty && Command is RibbonCommand command) Content = command.LabelTitle;
        }
    }

    public class RibbonApplicationMenuItem : RibbonButton
    {
    }

    public class RibbonCheckBox : CheckBox
    {
    }

    /// <summary>
    /// A routed command whose Executed and CanExecute handlers run when a control of a RibbonWindow
    /// runs or queries it; without a CanExecute handler it is always enabled.
    /// </summary>
    public class RibbonCommand : RoutedCommand
    {
        public RibbonCommand()
        {
            CommandManager.RegisterClassCommandBinding(typeof(RibbonWindow), new CommandBinding(this, OnExecuted, OnCanExecute));
        }

        public string LabelTitle { get; set; }

        public string CommandName { get; set; }

        public event ExecutedRoutedEventHandler Executed;

        public new event CanExecuteRoutedEventHandler CanExecute;

        private void OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Executed?.Invoke(sender, e);
        }

        private void OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (CanExecute != null) CanExecute(sender, e);
            else e.CanExecute = true;
        }
    }

    /// <summary>The three Office 2007 colour schemes.</summary>
    public static class PopularApplicationSkins
    {
        public static readonly ResourceDictionary Office2007Black = Skin(Colors.DimGray);
        public static readonly ResourceDictionary Office2007Blue = Skin(Colors.LightSteelBlue);
        public static readonly ResourceDictionary Office2007Silver = Skin(Colors.Gainsboro);

        private static ResourceDictionary Skin(Color color)
        {
            return new ResourceDictionary { { SystemColors.ControlBrushKey, new SolidColorBrush(color) } };
        }
    }
}
