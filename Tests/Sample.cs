/*
 * Builders for sample records that other tests compare against what is saved or loaded. Person,
 * Mask, Test, Protocol and Daily fill nearly every field with fixed values and take only a few
 * varying ones from the caller. Database puts one record of each kind into a named Database, and
 * TempFile supplies unique scratch paths.
 */
using System;
using System.IO;
using FitTest;

namespace Tests
{
    /// <summary>
    /// Records and paths shared by the tests.
    /// </summary>
    static class Sample
    {
        /// <summary>
        /// A fresh GUID in "N" form (32 hex digits, no dashes) gives every call a new name in the
        /// temp folder. The file itself is not created here.
        /// </summary>
        public static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);

        /// <summary>
        /// IdNumber is "ID-" plus the first name, so people with different first names get
        /// different IDs. TestDate is fixed, and only the due date varies between callers.
        /// </summary>
        public static People Person(string first, string last, DateTime? due) => new People
        {
            FirstName = first, LastName = last, MiddleName = "Q", IdNumber = "ID-" + first, Company = "Acme",
            Location = "Plant 1", PeopleNote = "note", Custom1Label = "Dept", Custom1Data = "Paint", Inactive = true,
            TestDate = new DateTime(2025, 3, 4, 9, 5, 6), DueDate = due,
        };

        public static Respirator Mask(string model) => new Respirator
        {
            Manufacturer = "3M", Model = model, MaskStyle = "Half Face", Approval = "N95", FitFactorPassLevel = 100f,
            Description = "3M " + model, Class = true, AutoDescription = true, DbInfo = "i", Future2 = "f",
        };

        public static FitTest.FitTest Test(string first, string model, bool pass, DateTime? due, double ff = 150.5)
        {
            // SerialNumber joins first name, model and due date. A null due date adds nothing,
            // giving "Ann6200"; a date adds its culture-dependent ToString text. TestTime is today
            // at 07:30, so unlike TestDate it changes from day to day.
            var t = new FitTest.FitTest
            {
                FirstName = first, LastName = "Smith", IdNumber = "ID-" + first, Company = "Acme", Manufacturer = "3M",
                Model = model, MaskStyle = "Half Face", MaskSize = "M", ProtocolName = "OSHA", ProtocolModel = "8030",
                Description = "3M " + model, Approval = "N95", FitFactorPassLevel = 100f, Operator = "Op", SerialNumber = first + model + due,
                TestDate = new DateTime(2025, 3, 4, 9, 5, 6), TestTime = DateTime.Today.AddHours(7).AddMinutes(30),
                DueDate = due, OverallPass = pass, OverallFitFactor = ff, Algorithm = 2, Period = 60,
                Exercise1 = "Normal breathing", MaskSample1 = 60, FitFactor1 = 200, Pass1 = true,
            };
            // Unset exercise names load back as "", so give every slot a name.
            for (int i = 2; i <= 12; i++)
            {
                // The property is looked up by name, so Exercise2 through Exercise12 must all
                // exist as public properties. For a missing one, GetProperty returns null and
                // SetValue throws.
                typeof(FitTest.FitTest).GetProperty("Exercise" + i).SetValue(t, "");
            }
            return t;
        }

        /// <summary>
        /// Only exercise slot 1 is filled; the remaining slots keep their defaults.
        /// </summary>
        public static Protocol Protocol(int id, string name) => new Protocol
        {
            ProtocolID = id, ProtocolName = name, Model = "8030", AmbientPurge = 4, AmbientSample = 5, MaskPurge = 11,
            Period = 60, Algorithm = 1, EndOnExFitFactorFail = true, Exercise1 = "Normal breathing", MaskSample1 = 60, Exclude1 = false,
        };

        /// <summary>
        /// Particle is a float and the other readings are decimals, so comparisons after a round
        /// trip rely on those types being kept.
        /// </summary>
        public static Daily Daily() => new Daily
        {
            SerialNumber = "SN1", Date = new DateTime(2025, 3, 4, 8, 0, 1), Particle = 1234.5f, Zero = 0.1m,
            MaximumFitFactor = 10000m, Ambient = 2000m, Sample = 3m, MinimumFitFactor = 100m, N95Compliant = true, Pass = true,
        };

        /// <summary>
        /// The person and the fit test share the first name "Ann" and the same due date, and the
        /// test uses the mask's model "6200", so the records in the database refer to one another.
        /// </summary>
        public static Database Database(string name)
        {
            var db = new Database { DatabaseName = name };
            db.People_Data.Add(Person("Ann", "Smith", new DateTime(2026, 3, 4)));
            db.Respirator_Data.Add(Mask("6200"));
            db.Protocol_Data.Add(Protocol(1, "OSHA"));
            db.FitTest_Data.Add(Test("Ann", "6200", true, new DateTime(2026, 3, 4)));
            db.Daily_Data.Add(Daily());
            return db;
        }
    }
}
