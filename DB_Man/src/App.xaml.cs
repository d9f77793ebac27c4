using System.Windows;

namespace DB_Man
{
    /// <summary>
    /// Starts MainWindow, with the converters of Converters.cs as application resources.
    /// </summary>
    public partial class App : Application
    {
    }
}
