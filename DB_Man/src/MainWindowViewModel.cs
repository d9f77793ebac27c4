/*
 * Holds the state behind the main window (the open databases, the selected and checked ones, the
 * report definitions, detected USB drives and license texts) and raises PropertyChanged so
 * bindings follow each change. ImportDatabase tries the DataManager providers in an order chosen
 * from the file extension. AddDatabase watches each database it adds, so any edit marks that
 * database as having pending changes. Saves, exports and clones all go through one shared AF9000
 * instance. The constructor builds the default reports, replaces them from reports.json, starts a
 * background USB scan, checks Java and extracts a bundled jar before creating the providers that
 * need it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using DB_Man.MiscUI;
using FitTest;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using Newtonsoft.Json;
using Reports;
using Usb;

namespace DB_Man
{
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Computed properties such as DatabasesLoaded and CheckedDatabases have no setters, so the
        /// methods that change their inputs raise those names themselves.
        /// </summary>
        internal void RaisePropertyChanged(string prop)
        {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }

        public string DefaultDirectory
        {
            get
            {
                return _defaultDir;
            }
            private set
            {
                _defaultDir = value;
            }
        }
        public ObservableCollection<Database> Databases { get; set; }
        private Database m_SelectedDatabase;
        /// <summary>
        /// The getter repairs a stale selection. If the stored database is no longer in the list,
        /// it falls back to the first database and stores it without raising a change. It returns
        /// null only when the list is empty.
        /// </summary>
        public Database SelectedDatabase
        {
            get
            {
                if (Databases.Contains(m_SelectedDatabase))
                {
                    return m_SelectedDatabase;
                }
                else if (Databases.Count > 0)
                {
                    m_SelectedDatabase = Databases[0];
                    return m_SelectedDatabase;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                m_SelectedDatabase = value;
                RaisePropertyChanged("SelectedDatabase");
            }
        }

        /// <summary>
        ///     Retreives a list of databases which are checked (via isSelected) in the UI.
        /// </summary>
        public List<Database> CheckedDatabases
        {
            // Builds a new list on every read, in the order of Databases, so MergeNewDatabase sees
            // the checked databases in list order.
            get
            {
                var realList = new List<Database>();
                foreach (var db in Databases)
                {
                    if (db.IsSelected)
                    {
                        realList.Add(db);
                    }
                }
                return realList;
            }
        }
        public bool DatabasesLoaded
        {
            get
            {
                return Databases.Count > 0;
            }
        }

        /// <summary>
        ///     Returns a boolean if any of the databases loaded has pending changes to save
        /// </summary>
        public bool PendingChanges
        {
            get
            {
                return Databases.Any(x => x.PendingChanges);
            }

        }

        public void AddDatabase(Database db)
        {
            // Subscribing before adding routes every later property change of this database
            // through Db_PropertyChanged.
            db.PropertyChanged += Db_PropertyChanged;
            
            Databases.Add(db);
            RaisePropertyChanged("Databases");
            RaisePropertyChanged("DatabasesLoaded");
        }

        private void Db_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Database db = (Database)sender;

            // Any other property change counts as an edit. PendingChanges is excluded so the
            // flag's own notification is not taken as another edit. IsSelected is excluded because
            // ticking a database in the UI changes no data.
            if (e.PropertyName != "PendingChanges" && e.PropertyName != "IsSelected")
                db.PendingChanges = true;
            // CheckedDatabases is computed, so its bindings must be told to re-read it when a
            // checkbox changes.
            if (e.PropertyName == "IsSelected")
                RaisePropertyChanged("CheckedDatabases");
        }

        public void RemoveDatabase(Database db)
        {
            Databases.Remove(db);
            RaisePropertyChanged("Databases");
            RaisePropertyChanged("DatabasesLoaded");
        }

        public async Task<bool> ImportDatabase(string dbpath)
        {
            IEnumerable<DataManager> sortedDbMans;

            // The lower-cased extension only decides which providers go first, and every provider
            // is still tried. For example, ".mdb" puts Teldevia803x and Selleza ahead of AF9000
            // and Taldetra. The stable sort keeps the array order among the rest.
            switch (Path.GetExtension(dbpath).ToLower())
            {
                case ".json":
                case ".mfdb":
                    sortedDbMans = dbMans.OrderByDescending(x => x is AF9000);
                    break;
                case ".db":
                    sortedDbMans = dbMans.OrderByDescending(x => x is FitTest.Taldetra);
                    break;
                case ".mdb": {
                    // The Java dialog is awaited, but the import continues whatever the user does
                    // in it.
                    if (!JavaIsValid)
                    {
                        await DialogHost.Show(new JavaUpdateControl(""));
                    }

                    sortedDbMans = dbMans.OrderByDescending(x => x is Teldevia803x || x is Selleza);
                    break;
                }
                default:
                    sortedDbMans = dbMans;
                    break;
            }

            Database db = null;
            // The first provider that returns a non-null database wins. A provider that throws or
            // returns null passes the file on to the next one. If all of them fail, the method
            // returns false and changes no state.
            foreach (var curDbMan in sortedDbMans)
            {
                try
                {
                    db = curDbMan.Import(dbpath);
                    if (db != null)
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                    // ignored, we try lower priority providers
                }
            }
            

            if (db is null){
                return false;
            }

            AddDatabase(db);
            // The new database is the last element, so it becomes the selection, and its folder
            // becomes the default directory for later file dialogs.
            SelectedDatabase = Databases[Databases.Count - 1];

            DefaultDirectory = Path.GetDirectoryName(Path.GetFullPath(dbpath));
            return true;
        }
        public void ExportDatabase(string dbpath)
        {
            // Writes to <dbpath>\<database name>.mfdb, so dbpath is a folder here, while in
            // SaveDatabase it is the full file path.
            m_Af9000.Export(dbpath + "\\" + SelectedDatabase.DatabaseName + ".mfdb", SelectedDatabase);
        }

        public void SaveDatabase(string dbpath, Database db)
        {
            // Saving always writes through the AF9000 manager, whatever format the database was
            // loaded from. It then updates Location and Format to match and clears the pending
            // flag.
            m_Af9000.Export(dbpath, db);
            db.Location = dbpath;
            db.Format = "AF9000";
            db.PendingChanges = false;

            DefaultDirectory = Path.GetDirectoryName(Path.GetFullPath(dbpath));
        }

        public void MergeNewDatabase(string dbName)
        {
            // Needs at least two checked databases. Only the first two in list order are merged.
            Database db1 = CheckedDatabases[0];
            Database db2 = CheckedDatabases[1];
            Database merged = db1.Union(db2);
            merged.DatabaseName = dbName;
            merged.Format = "AF9000";
            AddDatabase(merged);
        }
        public void RenameDatabase(Database db, string newName)
        {
            db.DatabaseName = newName;
            RaisePropertyChanged("Databases");
        }

        public void CleanDatabase(Database db)
        {
            // The copy is edited before AddDatabase attaches the change handler, so these edits do
            // not mark it and PendingChanges is set by hand. The result has no due dates, no fit
            // tests and an empty Location.
            var tempDb = CloneDatabase(db);
            foreach (var p in tempDb.People_Data)
            {
                p.DueDate = null;
            }
            tempDb.FitTest_Data = new ObservableCollection<FitTest.FitTest>();
            tempDb.DatabaseName += " - CLEAN";
            tempDb.Location = "";
            tempDb.PendingChanges = true;

            AddDatabase(tempDb);
        }

        public Database CloneDatabase(Database db)
        {
            return m_Af9000.Clone(db, null);
        }

        public Database CloneDatabase(Database db, string newName)
        {
            return m_Af9000.Clone(db, newName);
        }

        public void SelectDatabaseIndex(int index)
        {
            SelectedDatabase = Databases[index];
        }

        /// <summary>
        /// Each overload builds a new database from the selected one out of a filtered set of one
        /// table's rows. It marks the result unsaved with no location, adds it and selects it. The
        /// overloads differ only in the row type.
        /// </summary>
        public void SplitDatabase(string dbName, IEnumerable<FitTest.FitTest> filteredData)
        {
            Database splitDb = SelectedDatabase.Split(filteredData);
            splitDb.DatabaseName = dbName;
            splitDb.Format = "AF9000";
            splitDb.Location = "";
            splitDb.PendingChanges = true;
            AddDatabase(splitDb);
            SelectedDatabase = splitDb;
        }
        public void SplitDatabase(string dbName, IEnumerable<People> filteredData)
        {
            Database splitDb = SelectedDatabase.Split(filteredData);
            splitDb.DatabaseName = dbName;
            splitDb.Format = "AF9000";
            splitDb.Location = "";
            splitDb.PendingChanges = true;
            AddDatabase(splitDb);
            SelectedDatabase = splitDb;
        }
        public void SplitDatabase(string dbName, IEnumerable<Respirator> filteredData)
        {
            Database splitDb = SelectedDatabase.Split(filteredData);
            splitDb.DatabaseName = dbName;
            splitDb.Format = "AF9000";
            splitDb.Location = "";
            splitDb.PendingChanges = true;
            AddDatabase(splitDb);
            SelectedDatabase = splitDb;
        }

        private List<UsbDrive> m_UsbDrives;
        public List<UsbDrive> UsbDrives
        {
            get
            {
                return m_UsbDrives;
            }
            set
            {
                m_UsbDrives = value;
                RaisePropertyChanged("UsbDrives");
            }
        }

        public void ScanUsbDrives()
        {
            // Runs from the background worker about once a second. Sorting by drive makes the
            // comparison independent of scan order. UsbDrives is replaced, and its change raised,
            // only when the sorted list differs from the current one.
            var scannedDrives = UsbScanner.ScanForDrives()
                .OrderBy(d => d.Drive)
                .ToList();
            if (!UsbDrives.SequenceEqual(scannedDrives))
            {
                UsbDrives = scannedDrives;
            }
        }

        private BackgroundWorker m_ScanWorker;

        private void ScanWorkerOnDoWork(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            var viewModel = (MainWindowViewModel)e.Argument;
            // Scans, then sleeps one second, until cancellation is requested. The view model
            // arrives as the worker argument.
            while (!worker.CancellationPending)
            {
                viewModel.ScanUsbDrives();
                Thread.Sleep(1000);

            }
        }

        private void StartUsbScanning()
        {
            m_ScanWorker = new BackgroundWorker
            {
                WorkerSupportsCancellation = true
            };
            
            m_ScanWorker.DoWork += ScanWorkerOnDoWork;
            m_ScanWorker.RunWorkerAsync(this);
        }
        /// <summary>
        /// Ends with a backslash so that file names can be appended directly, as
        /// ExportJarFullFilename does.
        /// </summary>
        public readonly string TempDir = Path.GetTempPath() + "MelneLix\\DataManager\\";

        public ReportCollection m_Reports;
        public ReportCollection Reports
        {
            get
            {
                return m_Reports;
            }
            // Subscribes to each collection assigned here, so its report-list changes reach the
            // bindings through Reports_PropertyChanged.
            set
            {
                m_Reports = value;
                m_Reports.PropertyChanged += Reports_PropertyChanged;
                RaisePropertyChanged("Reports");
            }
        }

        private void Reports_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the three report-list properties are re-raised, together with Reports so
            // bindings on the whole collection refresh too. Every property name is also written to
            // the console.
            if (e.PropertyName == "PeopleReports" || e.PropertyName == "RespiratorReports" || e.PropertyName == "FitTestReports")
            {
                RaisePropertyChanged(e.PropertyName);
                RaisePropertyChanged("Reports");
            }
            Console.WriteLine(e.PropertyName);
        }

        /// <summary>
        ///     Loads report jsons saved in same folder as application executable. Will load defaults if they are
        ///     not present. 
        /// </summary>
        public void LoadReports()
        {
            // This relative path resolves against the process's current directory. A missing file,
            // unreadable JSON or a null result leaves the built-in reports in place, and errors
            // only go to the console.
            string fileName = ".\\reports.json";
            if (File.Exists(fileName))
            {
                try
                {
                    string jsonString = File.ReadAllText(fileName); //load json file
                    ReportCollection reportCollection = JsonConvert.DeserializeObject<ReportCollection>(jsonString);
                    if (reportCollection != null)
                    {
                        Reports = reportCollection;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }
        }

        /// <summary>
        ///     Saves reports json. Json is saved in same folder as application executable.
        /// </summary>
        public void SaveReports()
        {
            try
            {
                // Stamps the collection with the running assembly's product version before it is
                // serialized and written.
                var assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
                string version = fvi.ProductVersion;
                Reports.Version = version;
                string fileName = @".\reports.json";
                string jsonString = JsonConvert.SerializeObject(Reports); //Serialize Json into a String
                File.WriteAllText(fileName, jsonString); //Write json to file
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }



        public void ExportToCsv(DataGrid dataGrid, Report report, string fileName)
        {
            // Works with datagrid direclty. This maintains the appropriate order of the displayed order. Simple and effective for now.

            string strResult = "";
            string strNewLine = "\n";
            // This is a lazy query, enumerated again for each row and for the header. The columns
            // and their order come from the report's enabled fields, while the rows follow the
            // grid's current item order.
            var displayedFields = report.VisibleFields.Where(x => x.Enabled);
            //get each Row data            
            foreach (object objItem in dataGrid.Items)
            {
                string str = "";
                // Each enabled field name must be a public property of the row item's runtime
                // type, because the value is read by reflection.
                foreach (global::Reports.FieldInfo info in displayedFields)
                {
                        //get Type of current Item
                        Type objType = objItem.GetType();
                        //get PropertyInfo object to fetch value of Property whoes      
                        //name is stored in Column Item
                        PropertyInfo objPropInfo = objType.GetProperty(info.Name);
                        //invoke property to retrieve value from "objItem" object and typecast
                        //it to String. If data is not available, empty string is initialized
                        var value = objPropInfo.GetValue(objItem) ?? String.Empty;

                        // Every value is quoted, with its own quotes doubled. A null value becomes an empty string.
                        str += $"\"{value.ToString().Replace("\"", "\"\"")}\",";

                }
                // Each row starts with a newline and ends with a comma. For fields Name and Age
                // and an item with Name Bo "X" and Age 3, the row is "Bo ""X""","3", with the
                // trailing comma.
                strResult += strNewLine + str;
            }
            // The header is built last but placed in front. Its names are quoted without escaping
            // and have no trailing comma, and the newline before the first row separates it from
            // the data.
            strResult = String.Join(',', displayedFields.Select(x => $"\"{x.Name}\"")) + strResult;
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.DefaultExt = ".csv";
            saveFileDialog.FileName = fileName;
            saveFileDialog.InitialDirectory = DefaultDirectory;
            saveFileDialog.Filter = "CSV files (*.csv)|*.csv | All files (*.*)|*.*";

            // Nothing is written unless the user confirms the dialog, and the chosen file is
            // overwritten.
            if (saveFileDialog.ShowDialog() == true)
            {
                File.WriteAllText(saveFileDialog.FileName, strResult);
            }
        }

        private string ExportJarFullFilename { get { return TempDir + "access-export-0.2.0.jar"; } }

        private void ExtractJarResource()
        {
            var fileJarName = Path.GetFileName(ExportJarFullFilename);
            // Copies the embedded resource DB_Man.Utilities.<jar file name> into TempDir,
            // replacing any earlier copy. TempDir must already exist.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("DB_Man.Utilities." + fileJarName))
            using (FileStream fileStream = new FileStream(ExportJarFullFilename, FileMode.Create, FileAccess.Write))
            {
                stream.CopyTo(fileStream);
            }
        }

        /// <summary>
        /// This instance is separate from the AF9000 in dbMans and is used for every save, export
        /// and clone.
        /// </summary>
        private readonly AF9000 m_Af9000 = new AF9000();

        string _defaultDir = @"C:\Users\Public\Documents\AccuFit9000";

        public Dictionary<string, string> Licenses { get; set; }

        private Dictionary<string, string> LoadLicenses()
        {
            var licenseDictionary = new Dictionary<string, string>();

            var assembly = Assembly.GetExecutingAssembly();

            var folderName = $"{assembly.GetName().Name}.Licenses";

            var licenseResources = assembly
                .GetManifestResourceNames()
                .Where(r => r.StartsWith(folderName) && r.EndsWith(".txt"));

            foreach (var licenseResource in licenseResources)
            {
                using var resourceStream = assembly.GetManifestResourceStream(licenseResource);
                using var reader = new StreamReader(resourceStream);
                var licenseText = reader.ReadToEnd();

                // Keys each license by the second-to-last dot-separated part of the resource name,
                // so DB_Man.Licenses.Example.txt is stored under Example. A later resource with
                // the same key replaces an earlier one.
                var parts = licenseResource.Split('.');
                licenseDictionary[parts[^2]] = licenseText;
            }
            return licenseDictionary;
        }

        private string MinimumJavaVersion = "1.8.0";
        private string InstalledJavaVersion = "";
        /// <summary>
        /// Import providers in their default priority order. ImportDatabase reorders them per file
        /// type but never drops one.
        /// </summary>
        private readonly DataManager[] dbMans;

        public MainWindowViewModel()
        {
            Databases = new ObservableCollection<Database>();
            // The built-in reports come first. LoadReports then replaces the whole collection when
            // reports.json yields one, so these defaults remain only when the file is missing or
            // unreadable.
            Reports = new ReportCollection
            {
                Reports = new ObservableCollection<Report>
                {
                    new Report("Default People", DatabaseTable.People){Description = "Default View for People Table",CanDelete = false },
                    Report.NextDueReport,
                    Report.PastDueReport,
                    new Report("Default Respirator", DatabaseTable.Respirators) { Description = "Default View for Respirator Table",PrinterType = ReportPrinterType.Grid,CanDelete = false },
                    new Report("Default Fit Test", DatabaseTable.FitTest){Description = "Default View for Fit Test Table",PrinterType = ReportPrinterType.Grid,CanDelete = false },
                    new Report("Full Fit Test", DatabaseTable.FitTest){Description = "Single Page Fit Test Reports",PrinterType = ReportPrinterType.FullPagerPer,CanDelete = false },
                    new Report("Fit Test Card", DatabaseTable.FitTest){Description = "Fit Test Cards",PrinterType = ReportPrinterType.Card,CanDelete = false }
                }
            };

            // Must be set before StartUsbScanning, because the first scan compares against this
            // list.
            UsbDrives = new List<UsbDrive>();
            LoadReports();
            Licenses = LoadLicenses();
            StartUsbScanning();
            // Created before the jar is extracted and before the path is handed to the Teldevia803x and
            // Selleza managers.
            if (!Directory.Exists(TempDir))
            {
                Directory.CreateDirectory(TempDir);
            }

            // JavaIsValid is readonly and set once here. ImportDatabase checks it before .mdb
            // imports.
            JavaIsValid = JavaVersionCheck();
            // The jar must be extracted before the two providers below receive its path.
            ExtractJarResource();
            dbMans = new DataManager[]
                {new AF9000(), new FitTest.Taldetra(), new Teldevia803x(TempDir, ExportJarFullFilename), new Selleza(TempDir, ExportJarFullFilename)};

        }


        /// <summary>
        ///     Checks if 'x.x.x' is smaller, bigger or equal to 'x.x.x'
        /// </summary>
        /// <param name="oldestVersion">'x.x.x' version structure</param>
        /// <param name="currentVersion">'x.x.x' version structure</param>
        /// <returns>
        ///     If variable 1 is lower then returns -1. If variable 1 is higher returns 1. If equal returns 0
        /// </returns>
        public int CompareVersions(string oldestVersion, string currentVersion)
        {
            // Compares major, then minor, then patch. It returns -1 when the first argument is
            // higher, 1 when it is lower, and 0 when they are equal or a part does not parse as an
            // integer. Underscores in the patch are dropped, so "1.8.0" against "1.8.0_281"
            // compares 0 with 281 and returns 1. Once the majors parse, both strings need a second
            // part, and a third once the minors parse.
            var oldestVersionNumbers = oldestVersion.Split('.');//Split into individual numbers based on the '.' in the version
            var currentVersionNumbers = currentVersion.Split('.');

            //Firstly we are going to get the major version number aka 'x' in 'x.x.x' and compare that
            //If the oldest version is a higher number then return -1
            //If the oldest version is a lower number then return 1
            //If the oldest version is the same number then move onto the next one etc


            if (int.TryParse(oldestVersionNumbers [0],out var oldestMajor) && int.TryParse(currentVersionNumbers[0],out var currentMajor))
            {
                if (oldestMajor > currentMajor) return -1;
                else if (oldestMajor < currentMajor) return 1;

                if (int.TryParse(oldestVersionNumbers[1],out var oldestMinor) && int.TryParse(currentVersionNumbers[1],out var currentMinor))
                {
                    if (oldestMinor > currentMinor) return -1;
                    else if (oldestMinor < currentMinor) return 1;

                    if (int.TryParse(oldestVersionNumbers[2].Replace("_", ""), out var oldestPatch) && int.TryParse(currentVersionNumbers[2].Replace("_", ""), out var currentPatch))
                    {
                        if (oldestPatch > currentPatch) return -1;
                        else if (oldestPatch < currentPatch) return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        ///     Checks if the current java version is newer or equal to the minimum java version.
        /// </summary>
        /// <returns>
        ///     True if it is. False if it's not - or if java is not installed.
        /// </returns>
        public bool JavaVersionCheck()
        {
            // An empty version means Java was not found or its output was not recognised, and it
            // counts as too old.
            string currentVersion = GetJavaVersion();

            if (string.IsNullOrEmpty(currentVersion))
            {
                return false;
            }

            InstalledJavaVersion = currentVersion;
            // With the minimum "1.8.0", an installed "17.0.2" gives 1 and passes, while "1.7.0_80"
            // gives -1 and fails.
            return CompareVersions(MinimumJavaVersion, currentVersion) >= 0;
        }

        /// <summary>
        ///     Returns the current version of java installed on the computer.
        /// </summary>
        /// <returns>
        ///     An empty string if errors are encountered - such as java not being installed on the machine
        ///     Otherwise returns 'x.x.x' formatted versoin information.
        /// </returns>
        public string GetJavaVersion()
        {
            using Process p = new Process();

            // Redirect the output stream of the child process.
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.FileName = "java";
            p.StartInfo.Arguments = "-version";

            // Do not create the black window.
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            try
            {
                p.Start();

                // Only the first line of standard error is read, because java -version prints its
                // version there.
                string versionLine = p.StandardError.ReadLine();
                string version = "";

                // The first pattern takes old-style versions such as 1.8.0_281 including the
                // update number. The second takes three-part versions such as 17.0.2. A version
                // with fewer than three parts matches neither, and the method returns an empty
                // string.
                Match match = Regex.Match(versionLine, ".*version \"(1\\.\\d+\\.\\d+_?\\d+)\"");
                if (match.Success)
                {
                    version = match.Groups[1].Value;
                }
                else
                {
                    match = Regex.Match(versionLine, ".*version \"(\\d+\\.\\d+\\.\\d+)\"");
                    if (match.Success)
                    {
                        version = match.Groups[1].Value;
                    }
                }
                p.WaitForExit();
                return version;
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Code 2 is the Win32 file-not-found error when no java executable can be started.
                // Both branches fall through to return an empty string.
                if (ex.NativeErrorCode == 2)
                {
                    Console.WriteLine("Java Not Found");
                }
                else
                {
                    Console.WriteLine("Unknown Exception Occurred");
                }
            }
            catch (Exception)
            {
                Console.WriteLine("Unknown Exception Occurred");
                return String.Empty;
            }
            return String.Empty;
        }

        public readonly bool JavaIsValid;
    }
}
