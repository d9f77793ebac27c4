/*
 * Builds small Access-layout files with the conversion contexts and raw SQL, imports them with
 * Teldevia803x and Selleza, and checks how fields are mapped. The two layouts differ in extra
 * columns (inactive, AUTODESCRIPTION, MODEL, ALGORITHM and PCMODEL) and in the Information table,
 * which decides which importer accepts a file. Dates are stored as Unix milliseconds worked out
 * from local times. One test runs an import again under another TZ to check that the epochs come
 * back unchanged. The collection definition keeps these tests from running alongside others while
 * TZ is changed.
 */
using System;
using System.IO;
using AccessUtils;
using FitTest;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs alone, as one test switches the process's time zone.
    /// </summary>
    [CollectionDefinition("Local time zone", DisableParallelization = true)]
    public class LocalTimeZoneCollection { }

    /// <summary>
    /// Teldevia803x and Selleza imports through the access-export stand-in in stubs/.
    /// </summary>
    [Collection("Local time zone")]
    public class AccessImportTests
    {
        /// <summary>
        /// The jar path sits beside the test binaries, and both importers are given it.
        /// </summary>
        static readonly string Jar = Path.Combine(AppContext.BaseDirectory, "access-export-0.2.0.jar");
        /// <summary>
        /// A DateTime of unspecified kind is taken as local time by DateTimeOffset, so these epochs
        /// depend on the machine's zone when the class is set up.
        /// </summary>
        static readonly long TestEpoch = new DateTimeOffset(new DateTime(2025, 3, 4, 9, 5, 6)).ToUnixTimeMilliseconds();
        static readonly long DueEpoch = new DateTimeOffset(new DateTime(2026, 3, 4)).ToUnixTimeMilliseconds();

        /// <summary>
        /// Each call makes its own uniquely named folder and returns it with a trailing separator,
        /// so a file name can be appended directly.
        /// </summary>
        static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Pooling=False means no pooled connection keeps the file open once conn is disposed, so
        /// the importer can read it afterwards.
        /// </summary>
        static void Run(string path, string sql)
        {
            using var conn = new SqliteConnection($"Data Source={path};Pooling=False");
            conn.Open();
            // The whole script, with several statements, runs through this single command.
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// An 803x-layout file (is802x false) or an 802x-layout one, with or without the Information table.
        /// </summary>
        static string MakeFile(bool is802x, bool withInformation)
        {
            var path = Sample.TempFile(".mdb");
            // The chosen layout's EF context creates the schema, and the rows are then added over
            // a plain SQLite connection.
            using (DbContext context = is802x ? new SellezaConversionContext(path) : new Teldevia803xConversionContext(path))
            {
                context.Database.EnsureCreated();
            }
            // Releases any connection the context left pooled before Run opens the file again.
            SqliteConnection.ClearAllPools();
            // When is802x is false, the 803x-only columns and their values are appended. The
            // People insert then ends "COMPANY, inactive) VALUES (..., 1)"; for 802x it stops
            // after COMPANY. Dates go in as the TestEpoch and DueEpoch numbers.
            Run(path, (withInformation ? "CREATE TABLE Information (Version TEXT); " : "")
                + "INSERT INTO People (FIRSTNAME, LASTNAME, IDNUMBER, COMPANY" + (is802x ? ")" : ", inactive)")
                + " VALUES ('Ann', 'Smith', 'A1', 'Acme'" + (is802x ? ");" : ", 1);")
                + " INSERT INTO Respirat (MANUFACTUR, MODEL, MASKSTYLE, FFPASSLEV, DESCRIPT, CLASS" + (is802x ? ")" : ", AUTODESCRIPTION)")
                + " VALUES ('3M', '6200', 'Half Face', '100', '3M 6200', 1" + (is802x ? ");" : ", 1);")
                + " INSERT INTO Protocol (PROTOCOL, EXERCISE1, MASKSAMP1, PERIOD, ENDONEXFFFAIL" + (is802x ? ")" : ", MODEL, ALGORITHM)")
                + " VALUES ('OSHA', 'Normal breathing', 60, 60, 1" + (is802x ? ");" : ", '8030', 2);")
                + " INSERT INTO Fittest (FIRSTNAME, LASTNAME, IDNUMBER, MODEL, PROTOCOL, TESTDATE, DUEDATE, OVERALLFF, OVERALLPAS, SERIALNO"
                + (is802x ? ")" : ", PCMODEL, ALGORITHM)")
                + $" VALUES ('Ann', 'Smith', 'A1', '6200', 'OSHA', {TestEpoch}, {DueEpoch}, 150.5, 1, 'SN1'" + (is802x ? ");" : ", '8030', 2);"));
            return path;
        }

        [Fact]
        public void Teldevia803xImportsAFileWithAnInformationTable()
        {
            // An 803x layout with the Information table, which Teldevia803x requires.
            var path = MakeFile(false, true);
            var db = new Teldevia803x(TempDir(), Jar).Import(path);
            Assert.Equal("Teldevia803x", db.Format);
            Assert.Equal(path, db.Location);
            // The database name is the file name without its extension.
            Assert.Equal(Path.GetFileNameWithoutExtension(path), db.DatabaseName);

            var person = Assert.Single(db.People_Data);
            Assert.Equal(("Ann", "Smith", "A1", "Acme", true), (person.FirstName, person.LastName, person.IdNumber, person.Company, person.Inactive));
            var mask = Assert.Single(db.Respirator_Data);
            // FFPASSLEV is inserted as the text '100' and must come back as the float 100.
            Assert.Equal(("6200", 100f, true, true), (mask.Model, mask.FitFactorPassLevel, mask.Class, mask.AutoDescription));
            var protocol = Assert.Single(db.Protocol_Data);
            Assert.Equal(("OSHA", "8030", 2, "Normal breathing", 60, true), (protocol.ProtocolName, protocol.Model, protocol.Algorithm, protocol.Exercise1, protocol.MaskSample1, protocol.EndOnExFitFactorFail));
            var test = Assert.Single(db.FitTest_Data);
            // The stored epochs, read back as local time, must equal the times they were made
            // from.
            Assert.Equal(new DateTime(2025, 3, 4, 9, 5, 6), test.TestDate);
            Assert.Equal(new DateTime(2026, 3, 4), test.DueDate);
            Assert.Equal(("8030", 2, 150.5, true), (test.ProtocolModel, test.Algorithm, test.OverallFitFactor, test.OverallPass));

            // Away from UTC the stored instants still read back unchanged.
            var zone = Environment.GetEnvironmentVariable("TZ");
            // TZ changes TimeZoneInfo.Local only where .NET reads that variable; ClearCachedData
            // drops the cached zone so the change takes effect.
            Environment.SetEnvironmentVariable("TZ", "America/New_York");
            TimeZoneInfo.ClearCachedData();
            try
            {
                test = Assert.Single(new Teldevia803x(TempDir(), Jar).Import(path).FitTest_Data);
                // The raw epoch properties are compared instead of local DateTimes, which would
                // move with the zone.
                Assert.Equal((TestEpoch, DueEpoch), (test.TestDateEpoch, test.DueDateEpoch));
            }
            finally
            {
                // Restored in finally, so a failed assert does not leave later tests in another
                // zone.
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void SellezaImportsAn802xFileWithoutAnInformationTable()
        {
            // An 802x layout without the Information table, which Selleza requires.
            var path = MakeFile(true, false);
            var db = new Selleza(TempDir(), Jar).Import(path);
            Assert.Equal("Selleza", db.Format);
            Assert.Equal("Ann", Assert.Single(db.People_Data).FirstName);
            // The 802x layout has no inactive column, so Inactive stays false.
            Assert.False(db.People_Data[0].Inactive);
            var test = Assert.Single(db.FitTest_Data);
            Assert.Equal(new DateTime(2025, 3, 4, 9, 5, 6), test.TestDate);
            // There is no PCMODEL column in 802x, so ProtocolModel loads as null.
            Assert.Null(test.ProtocolModel);
            Assert.Equal("OSHA", Assert.Single(db.Protocol_Data).ProtocolName);
        }

        [Fact]
        public void ImportsRefuseTheOtherLayoutAndUnreadableInput()
        {
            // Each importer refuses the other layout. "Information Table Found" does not match the
            // end of "Information Table Not Found", so the two messages are told apart.
            var e = Assert.Throws<Exception>(() => new Teldevia803x(TempDir(), Jar).Import(MakeFile(true, false)));
            Assert.EndsWith("Information Table Not Found", e.Message);
            e = Assert.Throws<Exception>(() => new Selleza(TempDir(), Jar).Import(MakeFile(false, true)));
            Assert.EndsWith("Information Table Found", e.Message);

            // A text file with an .mdb extension must be refused by both importers with a message
            // starting "Failed To Import".
            var junk = Sample.TempFile(".mdb");
            File.WriteAllText(junk, "not a database file, just some text that is long enough to be read");
            e = Assert.Throws<Exception>(() => new Teldevia803x(TempDir(), Jar).Import(junk));
            Assert.StartsWith("Failed To Import", e.Message);
            e = Assert.Throws<Exception>(() => new Selleza(TempDir(), Jar).Import(junk));
            Assert.StartsWith("Failed To Import", e.Message);
        }
    }
}
