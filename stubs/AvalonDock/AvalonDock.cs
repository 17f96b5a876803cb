// Stand-in for the AvalonDock docking library, which no registry here serves: plain WPF tab controls
// with only the types and members that Thunder IRC's client uses.
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;

namespace AvalonDock
{
    /// <summary>Hosts the panes; tells which document is active and keeps the pane layout.</summary>
    public class DockingManager : ContentControl, INotifyPropertyChanged
    {
        public DockingManager()
        {
            AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnSelectionChanged));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DocumentContent ActiveDocument { get; private set; }

        /// <summary>Writes which named content stands in which named pane.</summary>
        public void SaveLayout(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            new XElement("Layout", Panes(this).Select(pane => new XElement("Pane", new XAttribute("Name", pane.Name),
                pane.Items.OfType<ManagedContent>().Where(content => content.Name.Length > 0).Select(content => new XElement("Content", new XAttribute("Name", content.Name)))))).Save(path);
        }

        /// <summary>Moves each named content into the pane that the saved layout puts it in.</summary>
        public void RestoreLayout(string path)
        {
            var panes = Panes(this).ToList();
            foreach (var paneElement in XElement.Load(path).Elements("Pane"))
            {
                var pane = panes.FirstOrDefault(p => p.Name == (string)paneElement.Attribute("Name"));
                foreach (var name in paneElement.Elements("Content").Select(e => (string)e.Attribute("Name")))
                {
                    var content = panes.SelectMany(p => p.Items.OfType<ManagedContent>()).FirstOrDefault(c => c.Name == name);
                    if (pane == null || content == null) continue;
                    content.Close();
                    pane.Items.Add(content);
                }
            }
        }

        private static IEnumerable<TabControl> Panes(DependencyObject parent)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                if (child is TabControl pane && pane.Name.Length > 0) yield return pane;
                else foreach (var inner in Panes(child)) yield return inner;
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var document = e.OriginalSource is DocumentPane pane ? pane.SelectedItem as DocumentContent : null;
            if (document == null || document == ActiveDocument) return;
            ActiveDocument = document;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ActiveDocument"));
        }
    }

    /// <summary>Lays its panes side by side, or one above the other.</summary>
    public class ResizingPanel : UniformGrid
    {
        public Orientation Orientation
        {
            get { return Rows == 1 ? Orientation.Horizontal : Orientation.Vertical; }
            set
            {
                Rows = value == Orientation.Horizontal ? 1 : 0;
                Columns = value == Orientation.Horizontal ? 0 : 1;
            }
        }
    }

    public class DocumentPane : TabControl
    {
    }

    public class DockablePane : TabControl
    {
    }

    /// <summary>A tab with a title.</summary>
    public class ManagedContent : TabItem
    {
        public string Title
        {
            get { return (string)Header; }
            set { Header = value; }
        }

        /// <summary>Takes the content out of its pane.</summary>
        public void Close()
        {
            (Parent as ItemsControl)?.Items.Remove(this);
        }
    }

    public class DocumentContent : ManagedContent
    {
    }

    public class DockableContent : ManagedContent
    {
    }
}
