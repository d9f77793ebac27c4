/*
 * Code-behind for a user control that only loads its XAML layout in the constructor, with no
 * handlers or state of its own.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace DB_Man.Databases
{
    /// <summary>
    /// Interaction logic for MergeDBControl.xaml
    /// </summary>
    public partial class MergeDBControl : UserControl
    {
        public MergeDBControl()
        {
            InitializeComponent();
        }
    }
}
