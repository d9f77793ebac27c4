// Stand-in for MaterialDesignThemes.Wpf (the MaterialDesignThemes package, not served here): only
// what DB_Man uses. DialogHost shows content as a modal dialog window that sees the host's
// DataContext; CloseDialogCommand closes it with its parameter as the result, and a dialog closed
// any other way gives null.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public class DialogHost : ContentControl
    {
        private static readonly List<DialogHost> LoadedHosts = new List<DialogHost>();

        public static readonly RoutedCommand CloseDialogCommand = new RoutedCommand("CloseDialog", typeof(DialogHost));

        public object Identifier { get; set; }

        public DialogHost()
        {
            Loaded += (s, e) =>
            {
                if (!LoadedHosts.Contains(this))
                {
                    LoadedHosts.Add(this);
                }
            };
            Unloaded += (s, e) => LoadedHosts.Remove(this);
        }

        /// <summary>
        /// Shows the content on the one loaded host.
        /// </summary>
        public static Task<object> Show(object content)
        {
            return LoadedHosts.Single().ShowDialog(content);
        }

        /// <summary>
        /// Shows the content on the loaded host with this identifier.
        /// </summary>
        public static Task<object> Show(object content, object identifier)
        {
            return LoadedHosts.Single(h => Equals(h.Identifier, identifier)).ShowDialog(content);
        }

        private Task<object> ShowDialog(object content)
        {
            object result = null;
            var dialog = new Window
            {
                Content = content,
                DataContext = DataContext,
                Owner = Window.GetWindow(this),
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
            };
            dialog.CommandBindings.Add(new CommandBinding(CloseDialogCommand, (s, e) =>
            {
                result = e.Parameter;
                dialog.Close();
            }));
            dialog.ShowDialog();
            return Task.FromResult(result);
        }
    }
}
