using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.IO;
using System;
using AccessUtils;

namespace FitTest {
    public class Teldevia803x : DataManager {
        readonly string JarFile;
        readonly string TempDir;

        public Teldevia803x(string tempDirectory, string jarLocation) {
            TempDir = tempDirectory;
            JarFile = jarLocation;
        }

        public string ConvertOldDatabase(string filename) {
            // TempDir is joined without a separator, so it must end with one; "fits.accdb" becomes
            // "fits-MMddyy-HHmmss.db" inside TempDir.
            string destination = string.Format("{1}{2}-{0:MMddyy-HHmmss}.db", DateTime.Now, TempDir, Path.GetFileNameWithoutExtension(filename));

            // ArgumentList passes each path as its own argument, so spaces need no quoting; "java"
            // is resolved from PATH.
            using Process converter = new Process {
                StartInfo = new ProcessStartInfo {
                    FileName = "java",
                    ArgumentList = { "-jar", JarFile, filename, destination },
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };
            converter.Start();
            // Standard error is drained alongside standard output, so neither pipe can fill and stall the converter.
            Task<string> stdErrRead = converter.StandardError.ReadToEndAsync();
            string stdOut = converter.StandardOutput.ReadToEnd();
            string stdErr = stdErrRead.Result;
            converter.WaitForExit();
            if (!string.IsNullOrEmpty(stdErr)) {
                // Although a failure writes to stdErr, not every message written
                //  to stdErr is a failure (though most probably are)
                throw new System.Exception("Failed To Import TELDEVIA803x Database: " + stdErr);
            }

            // Ensure that the "Information" table is in the Teldevia803x database
            Match matched = Regex.Match(stdOut, "Tables: \\[([^\\]]*)\\]");
            // If the tool prints no "Tables: [...]" line, the check is skipped and the file is
            // returned unchecked.
            if (matched.Success) {
                string tables = matched.Groups[1].Value;
                // This is a substring test, so any table name containing "Information" also
                // passes.
                if (!tables.Contains("Information")) { // There should never be an old .accdb database that doesn't have the "Information" table; if the Information table doesn't exist, let's assume that the data is corrupt
                    throw new System.Exception("Failed To Import TELDEVIA803x Database: Information Table Not Found");
                }
            }

            return destination;
        }

        public override void Export(string filename, Database contents) {
            throw new NotSupportedException();
        }

        public override Database Import(string filename) {
            string convertedDatabaseFile = ConvertOldDatabase(filename);

            // The collections are copied inside the using block because the queries must run
            // before the context is disposed.
            using (Teldevia803xConversionContext conversionContext = new Teldevia803xConversionContext(convertedDatabaseFile)) {
                var respirators = conversionContext.Respirators;
                var people = conversionContext.People;
                var fitTests = conversionContext.FitTests;
                var protocols = conversionContext.Protocols;

                // The old format yields no daily records, so Daily_Data always starts empty.
                Database result = new Database {
                    Respirator_Data = new ObservableCollection<Respirator>(respirators),
                    Daily_Data = new ObservableCollection<Daily>(),
                    People_Data = new ObservableCollection<People>(people),
                    Protocol_Data = new ObservableCollection<Protocol>(protocols),
                    FitTest_Data = new ObservableCollection<FitTest>(fitTests),
                    DatabaseName = Path.GetFileNameWithoutExtension(filename),
                    Location = filename,
                    Format = "Teldevia803x"
                };
                result.RegisterAllCollectionChanges();

                return result;
            }
        }
    }
}
