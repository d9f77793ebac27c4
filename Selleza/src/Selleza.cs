/*
 * Imports a Selleza database by running an external Java converter that writes an SQLite copy into
 * a temporary directory, then loads that copy into a new Database. Import calls ConvertOldDatabase
 * first, then reads respirators, people, fit tests and protocols through SellezaConversionContext.
 * Conversion throws if the converter writes anything to standard error, or if it lists an
 * Information table among its tables. Export is not supported.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using AccessUtils;

namespace FitTest
{
    public class Selleza : DataManager
    {
        private string JarFile;
        private string TempDir;

        public Selleza(string tempDirectory, string jarLocation) {
            TempDir = tempDirectory;
            JarFile = jarLocation;
        }

        public string ConvertOldDatabase(string filename) {

            // TempDir is joined to the name with no separator, so it must end in one: "/tmp/" and
            // "data/shop.mdb" give "/tmp/shop-" plus the month-day-year and time stamp, then
            // ".db".
            string output_location = string.Format("{1}{2}-{0:MMddyy-HHmmss}.db", DateTime.Now, TempDir, Path.GetFileNameWithoutExtension(filename));

            using Process jarProcess = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = "java",
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };
            // The converter receives, in order, the jar path, the source file and the output path,
            // matching the java -jar calling form.
            jarProcess.StartInfo.ArgumentList.Add("-jar");
            jarProcess.StartInfo.ArgumentList.Add(JarFile ?? string.Empty);
            jarProcess.StartInfo.ArgumentList.Add(filename ?? string.Empty);
            jarProcess.StartInfo.ArgumentList.Add(output_location);
            jarProcess.Start();

            // Standard error is drained alongside standard output, so neither pipe can fill and stall the converter.
            Task<string> errorRead = jarProcess.StandardError.ReadToEndAsync();
            string outputResult = jarProcess.StandardOutput.ReadToEnd();
            string errorResult = errorRead.Result;
            // Both pipes are read to the end before waiting, so the converter has exited by the
            // time its output is checked.
            jarProcess.WaitForExit();

            // If there was an error, don't bother continuing
            if (!string.IsNullOrEmpty(errorResult)) {
                throw new Exception("Failed To Import SelleZa Database: " + errorResult);
            }

            // Check that it was converted correctly
            Match m = Regex.Match(outputResult, @"Tables: \[([^\]]*)\]");
            if (m.Success) {
                string tables = m.Groups[1].Value;
                if (tables.Contains("Information")) {
                    throw new Exception("Failed To Import SelleZa Database: Information Table Found");
                }
            }

            return output_location;
        }

        public override void Export(string filename, Database contents)
        {
            throw new NotSupportedException();
        }

        public override Database Import(string filename)
        {
            // Convert the database to SQLite
            string sqliteFileName = ConvertOldDatabase(filename);

            // Each ObservableCollection is filled from its query when constructed, so the data is
            // read before the context is disposed.
            using(var context = new SellezaConversionContext(sqliteFileName))
            {
                var respirators = context.Respirators;
                var people = context.People;
                var fitTests = context.FitTests;
                var protocols = context.Protocols;

                Database database = new Database()
                {
                    Respirator_Data = new ObservableCollection<Respirator>(respirators),
                    Daily_Data = new ObservableCollection<Daily>(),
                    People_Data = new ObservableCollection<People>(people),
                    Protocol_Data = new ObservableCollection<Protocol>(protocols),
                    FitTest_Data = new ObservableCollection<FitTest>(fitTests),
                    DatabaseName = Path.GetFileNameWithoutExtension(filename),
                    Location = filename,
                    Format = "Selleza"
                };
                database.RegisterAllCollectionChanges();
                return database;
            }
        }
    }
}
