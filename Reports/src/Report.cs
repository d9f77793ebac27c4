/*
 * Models saved report definitions. Each Report names a database table, holds a list of FieldInfo
 * columns with on/off flags, and can carry a field-to-text filter that MatchesFilter applies to
 * objects by reflection. ReportCollection keeps the reports in an observable list and exposes
 * per-table views of it, re-announcing those views whenever the list changes. Constructors and
 * Clone copy each FieldInfo from the shared static default lists, so edits to one report never
 * alter the defaults or another report's columns. Two built-in filtered People reports select
 * entries by their DueDate value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Newtonsoft.Json;

namespace Reports {
    /// <summary>
    /// A report column: the property name it refers to and whether it is shown, with change
    /// notification for bound views.
    /// </summary>
    public class FieldInfo : ICloneable {
        private string _name;
        private bool _enabled;
        internal void RaisePropertyChanged(string prop)
        {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }
 
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name {
            get { return _name; }
            set {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public bool Enabled {
            get { return _enabled; }
            set {
                _enabled = value;
                RaisePropertyChanged("Enabled");
            }
        }
        /// <summary>
        /// MemberwiseClone copies the name, the flag and the PropertyChanged delegate, so handlers
        /// already attached to the original are also invoked by the copy.
        /// </summary>
        public object Clone() {
            return this.MemberwiseClone();
        }
    }

    public class ReportCollection : ICloneable  
    {
        /// <summary>
        /// The backing field is excluded from JSON so the list is written once, through the Reports
        /// property.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<Report> m_reports;
        internal void RaisePropertyChanged(string prop)
        {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<Report> Reports {
            get { return m_reports; }
            set {
                m_reports = value; 
                // Subscribes to the new list so additions and removals refresh the per-table views
                // below; the handler is attached directly, so the value must not be null.
                m_reports.CollectionChanged += reports_CollectionChanged;
                RaisePropertyChanged("Reports");
            }
        }
        /// <summary>
        /// The three per-table lists are computed on demand, so any change to the list only needs
        /// to announce that all three may now differ.
        /// </summary>
        private void reports_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("PeopleReports");
            RaisePropertyChanged("RespiratorReports");
            RaisePropertyChanged("FitTestReports");
        }

        public string Version { get; set; }
        /// <summary>
        /// Each get builds a new list holding only the People reports, and returns null rather than
        /// an empty list while Reports is unset; the two views below follow the same pattern for
        /// their tables.
        /// </summary>
        [JsonIgnore]
        public List<Report> PeopleReports
        {
            get 
            { 
                if (Reports == null) 
                    return null;
                else
                    return Reports.Where(x => x.Table == DatabaseTable.People).ToList(); 
            }
        }

        [JsonIgnore]
        public List<Report> RespiratorReports
        {
            get 
            { 
                if (Reports == null)
                    return null;
                else
                    return Reports.Where(x => x.Table == DatabaseTable.Respirators).ToList(); 
            }
        }

        [JsonIgnore]
        public List<Report> FitTestReports
        {
            get 
            {
                if (Reports == null)
                    return null;
                else
                    return Reports.Where(x => x.Table == DatabaseTable.FitTest).ToList(); 
            }
        }

        /// <summary>
        /// Each Report is cloned into a fresh observable collection, so the copy can be edited
        /// independently; Reports must be set, as Select is called on it directly. Assigning
        /// through the Reports setter also hooks the copy's change handler.
        /// </summary>
        public object Clone()
        {
            ReportCollection copyReports = new ReportCollection()
            {
                Reports = new ObservableCollection<Report>(Reports.Select(x => (Report)x.Clone()).ToList()),
                Version = Version,
            };
            return copyReports;
        }
    }

    /// <summary>
    /// ReportName, Description and VisibleFields raise PropertyChanged when set; the other
    /// properties do not.
    /// </summary>
    public class Report : ICloneable  {
        private string m_reportName = "";
        private bool _CanDelete = true;
        private bool _CanEdit = true;
        private string m_Description = "";
        private ObservableCollection<FieldInfo> _visibleFields;

        internal void RaisePropertyChanged(string prop)
        {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }
 
        public event PropertyChangedEventHandler PropertyChanged;

        public string ReportName {
            get { return m_reportName; }
            set {
                m_reportName = value;
                RaisePropertyChanged("ReportName");
            }
        }

        public bool CanDelete { 
            get { return _CanDelete; }
            set {
                _CanDelete = value;
            }
        }

        public bool CanEdit
        {
            get { return _CanEdit; }
            set
            {
                _CanEdit = value;
            }
        }

        public string Description {
            get { return m_Description; }
            set {
                m_Description = value;
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// When HasFilter is true, MatchesFilter reads FilteredFields, which maps a property name
        /// to the text or keyword that property must match.
        /// </summary>
        public bool HasFilter { get; set; }
        public Dictionary<string, string> FilteredFields { get; set; }
        public DatabaseTable Table { get; set; }
        public ReportPrinterType PrinterType { get; set; }

        public ObservableCollection<FieldInfo> VisibleFields { 
            get { return _visibleFields; }
            set {
                _visibleFields = value;
                RaisePropertyChanged("VisibleFields");
            }
        }

        /// <summary>
        /// Templates that constructors copy item by item. Entries without Enabled start disabled,
        /// so a new People report shows five columns.
        /// </summary>
        public static ObservableCollection<FieldInfo>  defaultPeopleFields  = new ObservableCollection<FieldInfo>() {
            new FieldInfo{ Name = "LastName", Enabled = true },
            new FieldInfo{ Name = "FirstName", Enabled = true },
            new FieldInfo{ Name = "MiddleName", Enabled = true },
            new FieldInfo{ Name =  "IdNumber", Enabled = true },
            new FieldInfo{ Name =  "Company", Enabled = true },
            new FieldInfo{ Name =  "Location" },
            new FieldInfo{ Name =  "TestDate" },
            new FieldInfo{ Name =  "DueDate" },
        };

        public static ObservableCollection<FieldInfo> defaultRespiratorFields = new ObservableCollection<FieldInfo>() {
            new FieldInfo{ Name = "Manufacturer", Enabled = true},
            new FieldInfo{ Name = "Model", Enabled = true},
            new FieldInfo{ Name = "MaskStyle", Enabled = true},
            new FieldInfo{ Name = "Approval", Enabled = false},
            new FieldInfo{ Name = "FitFactorPassLevel", Enabled = false},
            new FieldInfo{ Name = "Description", Enabled = false},

        };

        /// <summary>
        /// Fit test rows combine person and respirator fields; eight of these seventeen entries
        /// start enabled.
        /// </summary>
        public static ObservableCollection<FieldInfo> defaultFitTestFields = new ObservableCollection<FieldInfo>() {
            new FieldInfo{ Name = "LastName", Enabled = true},
            new FieldInfo{ Name = "FirstName", Enabled = true},
            new FieldInfo{ Name = "MiddleName", Enabled = false},
            new FieldInfo{ Name =  "IdNumber", Enabled = false},
            new FieldInfo{ Name =  "Company", Enabled = true},
            new FieldInfo{ Name =  "Location", Enabled = false},
            new FieldInfo{ Name = "Manufacturer", Enabled = true},
            new FieldInfo{ Name = "Model", Enabled = true},
            new FieldInfo{ Name = "MaskStyle", Enabled = false},
            new FieldInfo{ Name = "MaskSize", Enabled = true},
            new FieldInfo{ Name =  "TestDate", Enabled = true},
            new FieldInfo{ Name = "OverallPass", Enabled = true},
            new FieldInfo{ Name = "ProtocolName", Enabled = false},
            new FieldInfo{ Name = "DueDate", Enabled = false},
            new FieldInfo{ Name = "OverallFitFactor", Enabled = false},
            new FieldInfo{ Name = "Operator", Enabled = false},
            new FieldInfo{ Name =  "SerialNumber", Enabled = false},

        };

        /// <summary>
        /// Leaves VisibleFields and FilteredFields null and Table at its default value; Clone
        /// starts from this and fills every property itself.
        /// </summary>
        public Report() { 
        }

        /// <summary>
        /// Stores the caller's collection itself rather than a copy, so later changes to those
        /// FieldInfo objects show up in this report too.
        /// </summary>
        public Report(string name, DatabaseTable table, ObservableCollection<FieldInfo> fields)
        {
            ReportName = name;
            Table = table;
            VisibleFields = fields;
            HasFilter = false;
        }

        public Report(string name, DatabaseTable table)
        {
            ReportName = name;
            HasFilter = false;
            Table = table;
            // Clones the matching template so toggling a column here leaves the static defaults
            // untouched; a table value without a case leaves VisibleFields null.
            switch (table) {
                case DatabaseTable.People:
                    VisibleFields = new ObservableCollection<FieldInfo>(defaultPeopleFields.Select(x => (FieldInfo)x.Clone()).ToList());
                    break;
                case DatabaseTable.Respirators:
                    VisibleFields = new ObservableCollection<FieldInfo>(defaultRespiratorFields.Select(x => (FieldInfo)x.Clone()).ToList());
                    break;
                case DatabaseTable.FitTest:
                    VisibleFields = new ObservableCollection<FieldInfo>(defaultFitTestFields.Select(x => (FieldInfo)x.Clone()).ToList());
                    break;
            }
        }

        /// <summary>
        /// Builds a People report whose name doubles as the DueDate filter keyword, e.g. "Past Due"
        /// gives FilteredFields { DueDate: "Past Due" }. With filterReport false, HasFilter stays
        /// false and FilteredFields stays null.
        /// </summary>
        public Report(bool filterReport, string name)
        {
            if (filterReport)
            {
                HasFilter = true;
                FilteredFields = new Dictionary<string, string>() {
                    {"DueDate", name },
                };
            }
            Table = DatabaseTable.People;
            ReportName = name;
            VisibleFields = new ObservableCollection<FieldInfo>(defaultPeopleFields.Select(x => (FieldInfo)x.Clone()).ToList());
            // DueDate is disabled in the template, so it is switched on for these reports; First
            // relies on the template containing a DueDate entry.
            VisibleFields.Where(x => x.Name == "DueDate").First().Enabled = true;
        }

        /// <summary>
        /// Checks every public property of the instance whose name is a filter key and requires all
        /// of them to pass; if no property name matches a key, All returns true and the instance
        /// matches.
        /// </summary>
        public bool MatchesFilter(Object instance)
        {
            if (HasFilter == false)
                return true;
            else
                return instance.GetType().GetProperties()
                    .Where(x => FilteredFields.ContainsKey(x.Name))
                    .All(x => {
                        string filterString = FilteredFields[x.Name];
                        Object prop = x.GetValue(instance);
                        // A nullable date with no value fails. "Past Due" passes dates earlier
                        // than now; "Next Due" passes dates after now and before now plus 90 days,
                        // e.g. a date 30 days ahead passes and one 100 days ahead fails; any other
                        // keyword passes every date.
                        if (x.PropertyType == typeof(DateTime?))
                        {
                            if (prop == null)
                                return false;
                            else
                            {
                                DateTime d = (DateTime)prop;
                                if (filterString == "Past Due")
                                    return d.CompareTo(DateTime.Now) < 0;
                                else if (filterString == "Next Due")
                                    return d.CompareTo(DateTime.Now) > 0 && d.CompareTo(DateTime.Now.AddDays(90)) < 0;
                                else
                                    return true;
                            }
                        }
                        else if (x.PropertyType == typeof(String))
                        {
                            // A null string becomes empty, which contains only an empty filter;
                            // otherwise the test is a case-insensitive substring search, e.g.
                            // filter "ton" matches "Boston".
                            string s = prop != null ? (string)prop: string.Empty;
                            return (s != null) && (s.IndexOf(filterString, StringComparison.CurrentCultureIgnoreCase) >= 0);
                        }
                        else
                        {
                            // Properties of any other type, such as int, do not restrict the
                            // match.
                            return true;
                        }
                    });
            }
        /// <summary>
        /// Static initializers run in textual order, so the default People fields above are already
        /// filled when these two reports are built; CanDelete is cleared for both.
        /// </summary>
        public static Report NextDueReport = new Report(true, "Next Due")
        {
            Description = "People who are due for a Fit Test within 90 days",
            CanDelete = false,
        };

        public static Report PastDueReport = new Report(true, "Past Due")
        {
            Description = "People who are overdue for a Fit Test",
            CanDelete = false,
        };

       /// <summary>
       /// Strings are duplicated and the FieldInfo items and filter dictionary are rebuilt, so
       /// editing the copy leaves the source untouched; string.Copy needs ReportName and
       /// Description to be non-null.
       /// </summary>
       public object Clone() {
            Report copyReport = new Report()
            {
                ReportName = string.Copy(ReportName),
                Description = string.Copy(Description),
                Table = Table,
                CanEdit = CanEdit,
                CanDelete = CanDelete,
                VisibleFields = VisibleFields == null ? null : new ObservableCollection<FieldInfo>(VisibleFields.Select(x => (FieldInfo)x.Clone()).ToList()),
                HasFilter = HasFilter,
                FilteredFields = FilteredFields == null ? null : FilteredFields.ToDictionary(entry => string.Copy(entry.Key), entry => string.Copy(entry.Value)),
                PrinterType = PrinterType,
            };
            return copyReport;
        }
    }

    /// <summary>
    /// Carries a single filter text value.
    /// </summary>
    public class ReportFilter { 
        public string FilterString {
            get;
            set;
        }
    }
}
