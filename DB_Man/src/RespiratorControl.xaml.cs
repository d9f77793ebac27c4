/*
 * Table view for the respirators of the selected database. TableDataGrid's ItemsSource is a
 * CollectionView whose Filter is replaced by searching, by a database change and by a report
 * change. Searching uses reflection over the string properties named in SearchableProperties, and
 * choosing a report narrows that list to the report's enabled fields. Handlers cast DataContext to
 * MainWindowViewModel and change SelectedDatabase.Respirator_Data directly. The grid supports
 * delete, editing through a dialog, splitting rows into scaled "(Low)"/"(Up)" copies, and CSV
 * export or PDF printing under the selected report.
 */
using Reports;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using FitTest;
using MaterialDesignThemes.Wpf;
using DB_Man.Tables;

namespace DB_Man
{
    /// <summary>
    /// Interaction logic for RespiratorControl.xaml
    /// </summary>
    public partial class RespiratorControl : UserControl
    {
        /// <summary>
        /// Property names that search may match. Contains only considers those among them that are
        /// string-typed.
        /// </summary>
        public List<string> SearchableProperties = new List<string>() { "Manufacturer", "Model", "MaskStyle" };
        /// <summary>
        /// Holds the respirator that Delete_Click removed most recently.
        /// </summary>
        Respirator lastDeleted = null;

        public RespiratorControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clears the grid selection. Other handlers call this after they change the rows.
        /// </summary>
        private void DataGrid_Loaded(object sender, RoutedEventArgs e) => TableDataGrid.UnselectAll();

        /// <summary>
        /// Null when no report is picked in the dropdown.
        /// </summary>
        global::Reports.Report SelectedReport { get => ReportDropdown.SelectedItem == null ? null : (global::Reports.Report)ReportDropdown.SelectedItem; }
        /// <summary>
        /// Requires the DataContext to be a MainWindowViewModel, or the cast throws.
        /// </summary>
        string TempDir { get { var viewModel = (MainWindowViewModel)DataContext; return viewModel.TempDir; } }
        private void Export_Click(object sender, RoutedEventArgs e)
        {
            var vm = (MainWindowViewModel)DataContext;
            var curDatabase = vm.SelectedDatabase;
            var curReport = SelectedReport;
            // For a database named "Main", the export name becomes "Main_Respirator".
            var fileName = curDatabase.DatabaseName + "_Respirator";
            vm.ExportToCsv(TableDataGrid, curReport, fileName);
        }
        private void chkSelectAll_Checked(object sender, RoutedEventArgs e) 
        {
            // Enumerating a CollectionView yields only the items that pass its current Filter, so
            // select-all checks only the rows the search leaves visible.
            foreach (var item in TableDataGrid.ItemsSource) 
            {
                var data = (item as Respirator);
                data.IsSelected = true;
            }
        }

        private void chkSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            // Like the check handler, this clears only the rows that pass the current filter.
            foreach (var item in TableDataGrid.ItemsSource)
            {
                var data = (item as Respirator);
                data.IsSelected = false;
            }
        }
        public bool Contains(object instance, string word)
        {
            // Gathers the non-null values of the public string properties whose names are in
            // SearchableProperties.
            var props = instance.GetType().GetProperties().Where(x => x.PropertyType == typeof(string) && SearchableProperties.Contains(x.Name)).Select(x => (string)x.GetValue(instance, null)).Where(x => x != null);
            // Matches a substring while ignoring case under the current culture. For example, "3m"
            // matches a Manufacturer of "3M".
            return props.Any(x => x.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        private void SearchTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            var box = sender as TextBox;
            if (box is TextBox)
            {
                // The trimmed text decides the filter. A box holding only spaces counts as empty
                // and shows every row.
                var _searchstr = box.Text.Trim();
                if (!string.IsNullOrEmpty(_searchstr))
                {
                    var view = (CollectionView)TableDataGrid.ItemsSource;
                    // The lambda captures this search string. Each key press installs a new
                    // filter, and assigning Filter makes the view refresh.
                    view.Filter = (object item) => Contains(item, _searchstr);
                }
                else
                {
                    var view = (CollectionView)TableDataGrid.ItemsSource;
                    view.Filter = (object item) => { return true; };
                }
            }
            // The selection is cleared after every key press, whatever the sender is.
            TableDataGrid.UnselectAll();
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            var vm = (MainWindowViewModel)DataContext;
            var curDatabase = vm.SelectedDatabase;
            // Only the single SelectedItem is removed, even when several rows are selected.
            var respirator = (Respirator)TableDataGrid.SelectedItem;
            lastDeleted = respirator;
            curDatabase.Respirator_Data.Remove(respirator);
        }

        private async void SplitButton_Click(object sender, RoutedEventArgs e)
        {
            var vm = (MainWindowViewModel)DataContext;
            // The split dialog returns the multiplier. A null or false result means the dialog was
            // dismissed, and nothing happens.
            var result = await DialogHost.Show(new Tables.EditSplitControl(), "MainDialogHost");
            if (result is not null and not false)
            {
                // The dialog result is unboxed as a double.
                var multiplier = (double)result;
                List<Respirator> newRespirators = new List<Respirator>();
                var counter = -1;
                // Only runs when SelectedItems is an IList that holds at least one row.
                if ((TableDataGrid.SelectedItems) is IList { Count: >0 } selectedRows)
                {
                    foreach (Respirator respirator in selectedRows)
                    {
                        counter++;
                        var clone = (Respirator)respirator.Clone();
                        clone.ResistanceHigh *= multiplier;
                        clone.ResistanceLow *= multiplier;
                        clone.IsSelected = false;
                        // The copy's ID is reset to 0, and its IsSelected flag is cleared so the
                        // copy does not start out checked.
                        clone.Respirator_Data_ID = 0;
                        // An empty model name becomes "Unknown". When CountModelsStartingWith
                        // returns more than 1, " (count+1)" is appended, so a count of 2 gives
                        // "Unknown(Low) (3)".
                        var mod = (respirator.Model == "" ? "Unknown" : respirator.Model) + "(Low)";
                        var count = CountModelsStartingWith(mod);
                        if (count > 1)
                        {
                            mod += $" ({count+1})";
                        }
                        clone.Model = mod;
                        newRespirators.Add(clone);
                        var clone2 = (Respirator)respirator.Clone();
                        // The "(Up)" copy scales by the multiplier squared. With a multiplier of
                        // 1.1 and a ResistanceHigh of 10, the "(Low)" copy gets 11 and the "(Up)"
                        // copy gets 12.1.
                        clone2.ResistanceHigh *= multiplier*multiplier;
                        clone2.ResistanceLow *= multiplier*multiplier;
                        clone2.IsSelected = false;
                        clone2.Respirator_Data_ID = 0;
                        var mod2 = (respirator.Model == "" ? "Unknown" : respirator.Model)+"(Up)";
                        var count2 = CountModelsStartingWith(mod2);
                        if (count2 > 1)
                        {
                            mod2 += $" ({count2+1})";
                        }
                        clone2.Model = mod2;
                        newRespirators.Add(clone2);
                    }
                    // This is reached only when rows were selected. With no selection,
                    // newRespirators stays empty and nothing is added.
                    vm.SelectedDatabase.PendingChanges = true;
                    DataGrid_Loaded(this, e);
                }
                // New rows are added only after the loop, so CountModelsStartingWith inside the
                // loop sees only rows that existed before this split, not copies made earlier in
                // the same batch.
                foreach (var newResp in newRespirators)
                {
                    vm.SelectedDatabase.Respirator_Data.Add(newResp);
                }
            }
        }

        /// <summary>
        /// Prints the checked rows as a grid of the selected report's enabled fields into a PDF
        /// under TempDir and opens it.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            // Takes the checked rows that pass the current filter. A checked row that is hidden by
            // the search is left out.
            var rows = ((CollectionView)TableDataGrid.ItemsSource).Cast<Respirator>().Where(x => x.IsSelected).ToList();
            var file = PrintOutput.NewFile(TempDir, "Respirators");
            // The grid's columns are the names of the report's enabled fields, in the report's
            // order.
            new ReportPrinter().PrintRespiratorGrid(rows, SelectedReport.VisibleFields.Where(x => x.Enabled).Select(x => x.Name).ToList(), file);
            await PrintOutput.Show(true, file);
        }

        /// <summary>
        /// How many respirators of the selected database have a model that starts with this name.
        /// </summary>
        private int CountModelsStartingWith(string model)
        {
            var vm = (MainWindowViewModel)DataContext;
            // Rows with a null Model are skipped. StartsWith is case-sensitive, so with existing
            // models "A(Low)" and "A(Low) (2)" the count is 2 and the split names the new copy
            // "A(Low) (3)".
            return vm.SelectedDatabase.Respirator_Data.Count(x => x.Model != null && x.Model.StartsWith(model));
        }

        private void DatabaseComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting Text from code does not raise KeyUp, so the filter has to be reset here
            // explicitly.
            SearchBox.Text = "";
            var view = (CollectionView)TableDataGrid.ItemsSource;
            // The view may still be null if no data is bound yet.
            if (view != null)
            {
                view.Filter = (object item) => { return true; };
            }
            TableDataGrid.UnselectAll();
        }

        private void ReportDropdown_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Empties the search box and resets its filter, as a database change does.
            DatabaseComboBox_SelectionChanged(sender, e);

            // From here on, searching covers only the fields this report has enabled. With no
            // report picked, the fields stay as they were.
            if (SelectedReport != null)
            {
                var visibleFields = SelectedReport.VisibleFields;
                var items = visibleFields.Where(x => x.Enabled).Select(x => x.Name).ToList();
                // The report's field names replace the default list completely. Search then
                // matches only those that are string properties of Respirator.
                SearchableProperties = items;
            }
            TableDataGrid.UnselectAll();
        }

        private async void TableDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on the header or an empty area leaves no Respirator selected, and the
            // handler returns.
            if (!(TableDataGrid.SelectedItem is Respirator))
                return;
            // The dialog receives the selected respirator and returns the edited object, or null
            // if it was cancelled.
            object saveResult = await DialogHost.Show(new Tables.EditRespiratorControl((Respirator)TableDataGrid.SelectedItem), "MainDialogHost");
            if (saveResult != null)
            {
                //update TableDataGrid
                var result = (Respirator)saveResult;
                // The index is looked up in Respirator_Data and not in the grid, because the
                // grid's filtered order can differ from the collection's order.
                var selectedIndex = ((MainWindowViewModel)this.DataContext).SelectedDatabase.Respirator_Data.IndexOf((Respirator)TableDataGrid.SelectedItem);
                ((MainWindowViewModel)this.DataContext).SelectedDatabase.Respirator_Data[selectedIndex] = result;
                ((MainWindowViewModel)this.DataContext).SelectedDatabase.PendingChanges = true;
            }
        }
    }
}
