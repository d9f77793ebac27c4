/*
 * Editor for a report's table and its list of visible fields. An existing report is edited through
 * its Clone and its table combo is disabled. A new report starts on People with the combo enabled.
 * ReportTableCombo_SelectionChanged reads IsEnabled to decide whether a table change may rebuild
 * VisibleFields from that table's defaults. Because of this, the fields of an existing report are
 * never reset from this control.
 */
using FitTest;
using Reports;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace DB_Man.Reports
{
    /// <summary>
    /// Interaction logic for EditReportControl.xaml
    /// </summary>
    public partial class EditReportControl : UserControl
    {
        /// <summary>
        /// Notifies any PropertyChanged subscribers. The CurrentReport setter calls this every time
        /// a report is assigned.
        /// </summary>
        internal void RaisePropertyChanged(string prop)
        {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Report CurrentReport { get { return m_currentReport; } set { m_currentReport = value; RaisePropertyChanged("CurrentReport"); } }
        private Report m_currentReport = new Report();
        public EditReportControl(Report rep)
        {
            // CurrentReport is assigned before InitializeComponent, so the report is already in
            // place when the XAML content is built. Edits go to the result of Clone, not to rep
            // itself.
            CurrentReport = (Report)rep.Clone();
            InitializeComponent();
            // The combo is disabled before its ItemsSource is set. Any selection change raised
            // from here on then leaves the report's VisibleFields alone.
            ReportTableCombo.IsEnabled = false;
            // The combo offers every DatabaseTable enum value.
            ReportTableCombo.ItemsSource = Enum.GetValues(typeof(DatabaseTable)).Cast<DatabaseTable>();
        }
        /// <summary>
        /// New reports start on People with the combo enabled, so the table can still be
        /// chosen.
        /// </summary>
        public EditReportControl()
        {
            // The combo stays enabled here, so a selection of People or another table fills
            // VisibleFields with that table's defaults.
            CurrentReport = new Report("New Report", DatabaseTable.People);
            CurrentReport.Description = "New Report Description";
            InitializeComponent();
            ReportTableCombo.ItemsSource = Enum.GetValues(typeof(DatabaseTable)).Cast<DatabaseTable>();
        }

        private void ReportTableCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var table = (DatabaseTable)ReportTableCombo.SelectedItem;
            // Only an enabled combo rebuilds the fields. A disabled one keeps the report's current
            // field list.
            if (ReportTableCombo.IsEnabled)
            {
                switch (table)
                {
                    case DatabaseTable.People:
                        CurrentReport.VisibleFields.Clear();
                        foreach (var pinfo in Report.defaultPeopleFields)
                        {
                            // Each default becomes a new FieldInfo, so later toggling of Enabled
                            // on the report does not change the static default lists. Tables
                            // without a case keep their current fields.
                            CurrentReport.VisibleFields.Add(new FieldInfo() { Name = pinfo.Name, Enabled = pinfo.Enabled });
                        }
                        break;
                    case DatabaseTable.Respirators:
                        CurrentReport.VisibleFields.Clear();
                        foreach (var pinfo in Report.defaultRespiratorFields)
                        {
                            CurrentReport.VisibleFields.Add(new FieldInfo() { Name = pinfo.Name, Enabled = pinfo.Enabled });
                        }
                        break;
                    case DatabaseTable.FitTest:
                        CurrentReport.VisibleFields.Clear();
                        foreach (var pinfo in Report.defaultFitTestFields)
                        {
                            CurrentReport.VisibleFields.Add(new FieldInfo() { Name = pinfo.Name, Enabled = pinfo.Enabled });
                        }
                        break;
                }
            }
        }
    }
}
